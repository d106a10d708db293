using System;
using System.Collections.Generic;
using System.IO;
using RalleNor.Models;
using SQLite;

namespace RalleNor.Data
{
    /// <summary>
    /// The local routes database. It ships embedded in the app and is copied into the app's local
    /// data folder on first use, where it is opened.
    /// </summary>
    public class RoutesDatabase
    {
        const string FileName = "routes.db3";

        readonly SQLiteConnection database;

        public RoutesDatabase()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            var path = Path.Combine(folder, FileName);
            if (!File.Exists(path))
            {
                using (var shipped = typeof(RoutesDatabase).Assembly.GetManifestResourceStream("RalleNor.routes.db3"))
                using (var copy = File.Create(path))
                {
                    shipped.CopyTo(copy);
                }
            }
            database = new SQLiteConnection(path);
        }

        /// <summary>
        /// All routes, in stored order.
        /// </summary>
        public List<Route> List()
        {
            return database.Table<Route>().ToList();
        }

        /// <summary>
        /// The routes of the sector with this code, in stored order.
        /// </summary>
        public List<Route> GetItem(string code)
        {
            return database.Table<Route>().Where(route => route.Sector == code).ToList();
        }
    }
}

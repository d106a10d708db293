using System;
using System.IO;
using System.Linq;
using RalleNor.Host;
using RalleNor.Models;
using Rg.Plugins.Popup.Services;
using SQLite;
using Xunit;

namespace RalleNor.Tests
{
    /// <summary>
    /// Points the app's local data folder at a folder of the tests' own, holding a small routes
    /// database, and puts the machine's back when the tests are done.
    /// </summary>
    public sealed class PhoneFixture : IDisposable
    {
        readonly string machineDataFolder = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public static readonly Route[] Routes =
        {
            new Route { Name = "1.Smoki A route", Sector = "11", Grade = "6a" },
            new Route { Name = "1.Smoki E route", Sector = "15", Grade = "7a", FA = "Ana", Height = "25m", Quickdraws = 10 },
            new Route { Name = "1.Les mille route", Sector = "26", Grade = "6b" },
            new Route { Name = "1.We love ka route", Sector = "27", Grade = "6c" },
            new Route { Name = "3.Mr. X", Sector = "31", Grade = "6b+" },
            new Route { Name = "No number", Sector = "99", Grade = "5c" },
        };

        public PhoneFixture()
        {
            DataFolder = Directory.CreateTempSubdirectory("rallenor-tests-").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            using (var database = new SQLiteConnection(Path.Combine(DataFolder, "routes.db3")))
            {
                database.CreateTable<Route>();
                database.InsertAll(Routes);
            }
        }

        public string DataFolder { get; }

        /// <summary>
        /// Clears the stored preferences, so that the next start is a first start.
        /// </summary>
        public void ForgetPreferences()
        {
            foreach (var file in Directory.GetFiles(DataFolder, "*.preferences")) File.Delete(file);
        }

        /// <summary>
        /// Closes the popups that an earlier test left open.
        /// </summary>
        public static void ClosePopups()
        {
            while (PopupNavigation.Instance.PopupStack.Any()) PopupNavigation.Instance.PopAsync().Wait();
        }

        /// <summary>
        /// Starts the app past the welcome popup.
        /// </summary>
        public static Phone Start()
        {
            ClosePopups();
            var phone = new Phone();
            ClosePopups();
            return phone;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", machineDataFolder);
            Directory.Delete(DataFolder, true);
        }
    }

    [CollectionDefinition("Phone")]
    public class PhoneCollection : ICollectionFixture<PhoneFixture>
    {
    }
}

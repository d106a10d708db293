/*
 * Builds a page that loads every route from a RoutesDatabase once, in the constructor, before the
 * page is shown. Each route's name loses its number prefix, and numeric sector codes become
 * readable area and sector labels. Only then does the page set itself as the binding context, so
 * XAML bindings read the finished Routes list.
 */
using RalleNor.Data;
using RalleNor.Models;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using DevExpress.XamarinForms.DataGrid;

namespace RalleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RoutesPage : ContentPage
    {
        /// <summary>
        /// Starts empty and is replaced by the database list in the constructor; as a plain
        /// auto-property it raises no change notification, so a later reassignment would not
        /// refresh bound views.
        /// </summary>
        public List<Route> Routes { get; set; } = new List<Route>();

        public RoutesPage()
        {
            // The XAML views are built before any data exists; they only see the routes once
            // BindingContext is set at the end of the constructor.
            InitializeComponent();

            var routesDatabase = new RoutesDatabase();
            // Loads the list synchronously on the thread that constructs the page.
            Routes = routesDatabase.List();

            // alter route properties
            foreach (Route route in Routes)
            {
                // Drops the number prefix up to the first dot, so "12.Name" becomes "Name" and
                // "3.Mr. X" becomes "Mr. X"; a name with no dot is left as is, and a null Name
                // throws here.
                if (route.Name.Split('.').Length > 1) route.Name = route.Name.Split('.', 2)[1];
                // The first digit picks the area and the second the sector within it, so "11" to
                // "18" are Smokovac and "21" to "28" are Cijevna. A code with no match, or a null
                // Sector, keeps its raw value. No label equals any code, so at most one assignment
                // applies per route.
                if (route.Sector == "11") route.Sector = "Smokovac - Smoki - A sector"; 
                if (route.Sector == "12") route.Sector = "Smokovac - Smoki - B sector";
                if (route.Sector == "13") route.Sector = "Smokovac - Smoki - C sector";
                if (route.Sector == "14") route.Sector = "Smokovac - Smoki - D sector";
                if (route.Sector == "15") route.Sector = "Smokovac - Smoki - E sector";
                if (route.Sector == "16") route.Sector = "Smokovac - Wonderwall";
                if (route.Sector == "17") route.Sector = "Smokovac - Titograd";
                if (route.Sector == "18") route.Sector = "Smokovac - Demencia";
                if (route.Sector == "21") route.Sector = "Cijevna - Canyon - Left";
                if (route.Sector == "22") route.Sector = "Cijevna - Canyon - Right";
                if (route.Sector == "23") route.Sector = "Cijevna - Canyon - Gray Left";
                if (route.Sector == "24") route.Sector = "Cijevna - Darkside";
                if (route.Sector == "25") route.Sector = "Cijevna - Jungle";
                if (route.Sector == "26") route.Sector = "Cijevna - Lovka - Les Mille...";
                if (route.Sector == "27") route.Sector = "Cijevna - Lovka - We Love Ka";
                if (route.Sector == "28") route.Sector = "Cijevna - Lovka - Babydoll";
                if (route.Sector == "31") route.Sector = "Škaljari - Boneyard";
                if (route.Sector == "32") route.Sector = "Škaljari - Gray";
                if (route.Sector == "33") route.Sector = "Škaljari - Labud's Cave";
                if (route.Sector == "41") route.Sector = "Zupci - Tufa Sector";
                if (route.Sector == "42") route.Sector = "Zupci - Keksi Sector";
                if (route.Sector == "51") route.Sector = "Bar - Concrete";
                if (route.Sector == "52") route.Sector = "Bar - Highway";
                if (route.Sector == "53") route.Sector = "Bar - Gray";
                if (route.Sector == "54") route.Sector = "Bar - Menke";
                // Codes "61", "62" and "63" all collapse to the same label, so they can no longer
                // be told apart after this loop.
                if (route.Sector == "61") route.Sector = "Tivat";
                if (route.Sector == "62") route.Sector = "Tivat";
                if (route.Sector == "63") route.Sector = "Tivat";
                if (route.Sector == "71") route.Sector = "Kolašin - Sector 1";
                if (route.Sector == "72") route.Sector = "Kolašin - Scorpion";
                if (route.Sector == "81") route.Sector = "Piva - Tunnel";
                if (route.Sector == "82") route.Sector = "Piva - Bridge";
                if (route.Sector == "91") route.Sector = "Pirlitor - West";
                if (route.Sector == "92") route.Sector = "Pirlitor - East";
            }

            // set the view model
            BindingContext = this;
        }
    }
}

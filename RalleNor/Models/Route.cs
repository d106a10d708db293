using System.Collections.Generic;
using SQLite;

namespace RalleNor.Models
{
    /// <summary>
    /// One climbing route as stored in the routes database. Name carries the route's number within
    /// its sector as a prefix ("1.Name"), and Sector holds the sector code.
    /// </summary>
    [Table("Routes")]
    public class Route
    {
        public string Name { get; set; }
        public string Sector { get; set; }
        public string Grade { get; set; }
        public string FA { get; set; }
        public string Height { get; set; }
        public int? Quickdraws { get; set; }

        /// <summary>
        /// First line of every route list: the name and the grade.
        /// </summary>
        [Ignore]
        public string FullText => (Name + " " + Grade).Trim();

        /// <summary>
        /// Second line of every route list: first ascent, height and quickdraws, where known.
        /// </summary>
        [Ignore]
        public string Detail
        {
            get
            {
                var parts = new List<string>();
                if (!string.IsNullOrEmpty(FA)) parts.Add("FA: " + FA);
                if (!string.IsNullOrEmpty(Height)) parts.Add(Height);
                if (Quickdraws != null) parts.Add(Quickdraws + " quickdraws");
                return string.Join(", ", parts);
            }
        }
    }
}

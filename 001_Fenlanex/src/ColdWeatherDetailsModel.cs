using System;
using Newtonsoft.Json;
using SQLite;

namespace Fenlanex
{
    /// <summary>
    /// Local record of whether a cold-weather notice has been shown, one row per customer and
    /// message.
    /// </summary>
    [Table("ColdWeatherDetails")]
    public class ColdWeatherDetailsModel
    {
        /// <summary>
        /// Gets or sets Id
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets MessageID
        /// </summary>
        [Column("messageid")]
        public int MessageID { get; set; }

        /// <summary>
        /// Gets or sets CustomerID
        /// </summary>
        [Column("customerid")]
        public int CustomerID { get; set; }

        /// <summary>
        /// Gets or sets DialogeTitle
        /// </summary>
        [Column("dialogetitle")]
        public string DialogeTitle { set; get; }

        /// <summary>
        /// Gets or sets IsPopUpDisplayed
        /// </summary>
        [Column("isdisplaypopup")]
        public Boolean IsPopUpDisplayed { set; get; }
    }
}

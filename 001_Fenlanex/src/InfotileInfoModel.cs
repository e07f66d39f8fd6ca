/*
 * Maps an SQLite table of two values, a boolean and a time, to and from JSON. The table and column
 * names live in string constants so that the attributes share them.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace Fenlanex
{
    /// <summary>
    /// Constants rather than literals, so table and column names used by the attributes stay in one
    /// place.
    /// </summary>
    public class ConstInfotileDetails
    {
        public const string TableName = "InfotileDetails";
        public const string InfotileServiceTime = "infotileservicetime";
        public const string IsInfotileCall= "IsInfotileCall";
    }

    /// <summary>
    /// The IsServiceCalled property uses the same name for its column and its JSON key;
    /// InfotileServiceTime uses a different key for each.
    /// </summary>
    [Table(ConstInfotileDetails.TableName)]
    public class InfotileDetails
    {
        /// <summary>
        /// Gets or sets IsServiceCalled
        /// </summary>
        [Column(ConstInfotileDetails.IsInfotileCall)]
        [JsonProperty(ConstInfotileDetails.IsInfotileCall)]
        public Boolean IsServiceCalled { set; get; }

        /// <summary>
        /// Gets or sets InfotileServiceTime
        /// </summary>
        [Column(ConstInfotileDetails.InfotileServiceTime)]
        [JsonProperty("InfotileServiceTime")]
        public DateTime InfotileServiceTime { set; get; }
    }
}

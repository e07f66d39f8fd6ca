using System;
using SQLite;
using Newtonsoft.Json;

namespace Fenlanex
{
    /// <summary>
    /// Local copy of one uploaded document; CustomerID is the key, so a second save for the same
    /// customer clashes.
    /// </summary>
    [Table("UploadDocuments")]
    public class UploadDocumentsModel
    {
        /// <summary>
        /// The CustomerID gets or sets.
        /// </summary>
        [Column("customerid")]
        [PrimaryKey, JsonProperty("CustomerID")]
        public int CustomerID { set; get; }

        /// <summary>
        /// Gets or sets File
        /// </summary>
        public byte[] File { set; get; }

        /// <summary>
        /// The FileName gets or sets.
        /// </summary>
        [Column("filename")]
        [JsonProperty("FileName")]
        public string FileName { set; get; }

        /// <summary>
        /// The Type gets or sets.
        /// </summary>
        [Column("type")]
        [JsonProperty("Type")]
        public string Type { set; get; }

        /// <summary>
        /// The CustomerName gets or sets.
        /// </summary>
        [Column("customername")]
        [JsonProperty("CustomerName")]
        public string CustomerName { set; get; }
    }
}

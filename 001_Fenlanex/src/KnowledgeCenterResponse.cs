using Newtonsoft.Json;
using SQLite;

namespace FenlaNex
{
    //This class serves as the Model for the Knowledge Center data that is associated with the Terms and Condition Dialog.
    //and literature. It prescribes a database table as well as a model for information going to and coming from the server API. 
    [Table("KnowledgeCenter")]
    public class KnowledgeCenterResponse
    {
        /// <summary>
        /// Parameterless constructor needed for SQLite-net and Json.NET materialization. The table
        /// has no primary key, so repeated inserts add rows instead of replacing one.
        /// </summary>
        public KnowledgeCenterResponse()
		{
		}

		//URL Learn
		[Column("urllearn")]
		[JsonProperty("URLLearn")]
		public string URLLearn { get; set; }

		//URL Privacy Policy
		[Column("urlprivacypolicy")]
		[JsonProperty("URLPrivacyPolicy")]
		public string URLPrivacyPolicy { get; set; }

		//URL Data Policy
		[Column("urldatapolicy")]
		[JsonProperty("URLDataPolicy")]
		public string URLDataPolicy { get; set; }

		//URL Terms of Use
		[Column("urltermsfuse")]
		[JsonProperty("URLTermsOfUse")]
		public string URLTermsOfUse { get; set; }
    }
}

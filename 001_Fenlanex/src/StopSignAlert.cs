using Newtonsoft.Json;
using SQLite;

namespace FenlaNex
{
	//This class serves as the Model for a single stop sign alert attached to the account.
	[Table("StopSignAlert")]
	public class StopSignAlert
	{
		/// <summary>
		/// Required by SQLite-net and Json.NET to build rows; the table has no primary key
		/// attribute, so duplicate alerts are stored as separate rows.
		/// </summary>
		public StopSignAlert()
		{
		}

		//Alert Code
		[Column("alertcode")]
		[JsonProperty("AlertCode")]
		public int AlertCode { get; set; }

		//Alert Description
		[Column("alertdescription")]
		[JsonProperty("AlertDescription")]
		public string AlertDescription { get; set; }
	}
}

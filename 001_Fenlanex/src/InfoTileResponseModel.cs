using Newtonsoft.Json;
using System.Collections.Generic;
using SQLite;
using System.Linq;

namespace FenlaNex
{
    //This class serves as the Model for the Info Tile call. It is the response to the request from the phone to the
    //server.
    public class InfoTileResponseModel
    {
        /// <summary>
        /// The lowercase name is the JSON key Json.NET matches; the list is null, not empty, when
        /// the key is absent.
        /// </summary>
        public List<InfoTile> infoTiles { get; set; }
    }

	//This class further breaks down the Info Tile model. It is its own table with its own column values.
	//Contains many constants.
	public class ConstInfoTile
	{
		/// <summary>
		/// Table and column names live in constants so the attributes below and any raw SQL share
		/// one spelling; changing one changes the schema name.
		/// </summary>
		public const string TableName = "infotile";
		public const string Title = "title";
		public const string Description = "description";
		public const string URL = "url";
		public const string ImagePath = "imagepath";
	}	
	
	//This command defines the table. The column name constants follow.
	[Table(ConstInfoTile.TableName)]
	public class InfoTile
	{
		/// <summary>
		/// No primary key is declared, so SQLite-net cannot update or delete single tiles by key;
		/// replacing tiles means clearing the table.
		/// </summary>
		[Column(ConstInfoTile.Title)]
		[JsonProperty("Title")]
		public string Title { get; set; }

		[Column(ConstInfoTile.Description)]
		[JsonProperty("Description")]
		public string Description { get; set; }

		[Column(ConstInfoTile.URL)]
		[JsonProperty("URL")]
		public string URL { get; set; }

		[Column(ConstInfoTile.ImagePath)]
		[JsonProperty("ImagePath")]
		public string ImagePath { get; set; }
	}
}

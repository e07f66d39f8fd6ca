using Newtonsoft.Json;
using SQLite;

namespace FenlaNex
{
    //This class serves as the Model for the Info Tile call. It sends comething to the server with which
    //to prepare a response.
    public class InfoTileModel
    {
        /// <summary>
        /// Int sent by property name; an unset value goes out as 0.
        /// </summary>
        public int Duration { get; set; }

    }
}

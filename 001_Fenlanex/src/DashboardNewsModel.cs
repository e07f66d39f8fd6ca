/*
 * Describes one dashboard news item: its title, link, message text, image path and a numeric
 * resource id.
 */
using Newtonsoft.Json;

namespace FenlaNex
{
    /// <summary>
    /// Dashboard news model.
    /// </summary>
    public class DashboardNewsModel
    {
        public string Title { get; set;}

        public string URL { get; set;}

        public string Message { get; set;}

        public string ImagePath { get; set;}

        public int resourceID { get; set; }
    }
}

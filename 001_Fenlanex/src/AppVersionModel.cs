using Newtonsoft.Json;

namespace FenlaNex
{
    /// <summary>
    /// App version model.
    /// </summary>
    public class AppVersionModel
    {
        /// <summary>
        /// Expected to be one of the _android or _iOS values.
        /// </summary>
        public string Platform { get;set;}

        public string AppVersion {get;set;}
    }
}

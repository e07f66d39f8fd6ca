using Newtonsoft.Json;

namespace FenlaNex
{
    /// <summary>
    /// Change password response model.
    /// </summary>
    public class ChangePasswordResponseModel
    {
        /// <summary>
        /// False means the server refused the change.
        /// </summary>
        public bool IsPasswordChanged { get; set; }
    }
}

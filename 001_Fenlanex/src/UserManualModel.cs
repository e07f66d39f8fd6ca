namespace FenlaNex
{
    /// <summary>
    /// The user manual model.
    /// </summary>
    public class UserManualModel
    {
        /// <summary>
        /// Gets or sets the state code.
        /// </summary>
        public string StateCode { get; set; }
    }
}

namespace FenlaNex
{
    /// <summary>
    /// The User Manual Response Model.
    /// </summary>
    public class UserManualResponseModel
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the user manual.
        /// </summary>
        public string UserManual { get; set; }
    }
}

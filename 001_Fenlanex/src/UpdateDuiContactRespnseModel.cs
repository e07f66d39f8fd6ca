namespace FenlaNex
{
    /// <summary>
    /// The update dui contact response model.
    /// </summary>
    public class UpdateDuiContactRespnseModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether is contact updated or not.
        /// </summary>
        public bool IsUpdated { get; set; }
    }
}

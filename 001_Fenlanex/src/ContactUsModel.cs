using Newtonsoft.Json;


namespace FenlaNex
{
    /// <summary>
    /// Contact us model.
    /// </summary>
    public class ContactUsModel
    {
        /// <summary>
        /// Request body for the contact-us call.
        /// </summary>
        public string Name { get; set; }

        public string Message { get; set; }

        public string EmailID { get; set; }

        public string Subject { get; set; }
    }

    /// <summary>
    /// Contact us response model.
    /// </summary>
    public class ContactUsResponseModel
    {
        /// <summary>
        /// Only reports whether the server sent the mail.
        /// </summary>
        public bool IsEmailSent { get; set; }
    }
}

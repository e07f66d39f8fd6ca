namespace FenlaNex
{
    /// <summary>
    /// The sign up model.
    /// </summary>
    public class SignUpModel
    {
        /// <summary>
        /// Get or set the Customer ID.
        /// </summary>
        public int CustomerID { get; set; } = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignUpModel"/> class.
        /// </summary>
        public SignUpModel()
        {
            // Every new instance starts with isCustFocused true. CustomerID starts at -1 through
            // its initializer, so a model that was never filled in can be told apart from any real
            // id of 0 or more.
            this.isCustFocused = true;
        }

        /// <summary>
        /// Gets or sets the Last4SSN.
        /// </summary>
        public string Last4SSN { get; set; }

        /// <summary>
        /// Gets or sets the PostalCode.
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the DOB.
        /// </summary>
        public string DOB { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is cust focused.
        /// </summary>
        public bool isCustFocused { get; set; }
    }
}

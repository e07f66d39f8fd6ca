namespace FenlaNex
{
    using System;

    /// <summary>
    /// The recal order response model.
    /// </summary>
    public class RecalOrderResponseModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether is recal order created.
        /// </summary>
        public bool IsRecalOrderCreated { get; set; }

        /// <summary>
        /// Gets or sets the customer transaction identifier.
        /// </summary>
        public int CustomerTransactionID { get; set; }

        /// <summary>
        /// Gets or sets the shipping date.
        /// </summary>
        public DateTime ShippingDate { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}

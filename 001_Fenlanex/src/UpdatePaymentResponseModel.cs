namespace FenlaNex
{
    /// <summary>
    /// The update payment response model.
    /// </summary>
    public class UpdatePaymentResponseModel
    {
        /// <summary>
        /// Gets or sets the payment url.
        /// </summary>
        public string PaymentUrl { get; set; }
    }
}

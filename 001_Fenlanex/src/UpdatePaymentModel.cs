namespace FenlaNex
{
    /// <summary>
    /// The update payment model.
    /// </summary>
    public class UpdatePaymentModel
    {
    }
}

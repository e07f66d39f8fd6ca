/*
 * Validates a model together with an account model, keeping an errorMessage.
 */
namespace FenlaNex
{
    public interface IValidationPayment
    {
        string errorMessage { get; set; }
        bool Validate<T, U>(T model, U accountModel);
    }
}

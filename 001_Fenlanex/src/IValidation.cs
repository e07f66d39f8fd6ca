/*
 * Same shape as IValidate, but the message property is named errorMessage.
 */
namespace FenlaNex
{
    public interface IValidation
    {
        string errorMessage { get; set; }
        bool Validate<T>(T model);
    }
}

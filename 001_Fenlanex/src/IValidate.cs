/*
 * Validates any model and keeps the resulting message in a settable property.
 */
namespace FenlaNex
{
    public interface IValidate
    {
        string Message { get; set; }
        bool Validate<T>(T model);
    }
}

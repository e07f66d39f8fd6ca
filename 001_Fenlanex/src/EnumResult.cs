/*
 * Three outcome values numbered 0 to 2; OperationResult declares the same member names.
 */
namespace FenlaNex
{
    public enum EnumResult
    {
        success,
        fail,
        exception
    }
}

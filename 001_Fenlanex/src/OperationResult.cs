/*
 * Same three members as EnumResult, numbered 0 to 2; converting between the two types needs an
 * explicit cast.
 */
namespace FenlaNex
{
    public enum OperationResult
    {
        success,
        fail,
        exception
    }
}

/*
 * Four kinds of operation, numbered 0 to 3 in declaration order; Operation declares the same
 * members.
 */
namespace FenlaNex
{
    public enum EnumOperation
    {
        Validation,
        Service,
        DataBase,
        InternetConnectivity
    }
}

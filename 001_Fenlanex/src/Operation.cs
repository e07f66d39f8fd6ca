/*
 * Same four members as EnumOperation, numbered 0 to 3, but a separate type.
 */
namespace FenlaNex
{
    public enum Operation
    {
        Validation,
        Service,
        DataBase,
        InternetConnectivity
    }
}

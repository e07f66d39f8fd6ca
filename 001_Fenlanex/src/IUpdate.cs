/*
 * Contract for writing an update through a given connection, returning an int.
 */
namespace FenlaNex
{
    public interface IUpdate
    {
        int Execute(IDatabaseconnection _Idatabaseconnection);
    }
}

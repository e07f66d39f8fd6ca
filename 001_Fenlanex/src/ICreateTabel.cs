/*
 * Contract for creating the table for type T through a given connection, returning an int.
 */
namespace FenlaNex
{
    public interface ICreateTabel
    {
        int Execute<T>(IDatabaseconnection _Idatabaseconnection);
    }
}

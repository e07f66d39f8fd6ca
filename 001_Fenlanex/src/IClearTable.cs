/*
 * Contract for clearing a table named by string through a given connection, returning an int.
 */
namespace FenlaNex
{
    public interface IClearTable
    {
        int Execute(string tablename, IDatabaseconnection _Idatabaseconnection);
    }
}

namespace FenlaNex
{
    /// <summary>
    /// Runs a delete on the given connection.
    /// </summary>
    public interface IDelete
    {
        int Execute(IDatabaseconnection _Idatabaseconnection);
    }
}

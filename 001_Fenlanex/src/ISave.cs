/*
 * Contract offering a default save and a save without replace, each returning an int.
 */
namespace FenlaNex
{
    public interface ISave
    {
        int Execute(IDatabaseconnection _Idatabaseconnection);
        int ExecuteWithoutReplace(IDatabaseconnection _Idatabaseconnection);
    }
}

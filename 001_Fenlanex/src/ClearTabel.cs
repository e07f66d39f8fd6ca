namespace FenlaNex
{
    /// <summary>
    /// Clear Tabel
    /// </summary>
    /// <seealso cref="FenlaNex.IClearTable" />
    public class ClearTabel : IClearTable
    {
        /// <summary>
        /// Executes the specified tablename.
        /// </summary>
        /// <param name="tablename">The tablename.</param>
        /// <param name="_Idatabaseconnection">The database connection.</param>
        /// <returns>Return value</returns>
        public int Execute(string tablename, IDatabaseconnection _Idatabaseconnection)
        {
            // Deletes every row but keeps the table, and returns the number of rows deleted. The
            // name is joined into the SQL as given.
            return _Idatabaseconnection.SQLiteConnection.Execute("delete from " + tablename);
        }
    }
}

namespace FenlaNex
{
    using SQLite;

    /// <summary>
    /// Create tabel
    /// </summary>
    /// <seealso cref="FenlaNex.ICreateTabel" />
    public class CreateTabel : ICreateTabel
    {
        /// <summary>
        /// Executes the specified <see><cref>T</cref></see>.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="_Idatabaseconnection">The databaseconnection.</param>
        /// <returns>Return value</returns>
        public int Execute<T>(IDatabaseconnection _Idatabaseconnection)
        {
            // An existing table gets missing columns added rather than failing. The int is the
            // cast CreateTableResult value.
            return (int)_Idatabaseconnection.SQLiteConnection.CreateTable<T>(CreateFlags.None);
        }
    }
}

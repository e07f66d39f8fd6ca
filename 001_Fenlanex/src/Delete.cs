namespace FenlaNex
{
    /// <summary>
    /// Delete
    /// </summary>
    /// <seealso cref="FenlaNex.IDelete" />
    public class Delete : IDelete
    {
        /// <summary>
        /// The query
        /// </summary>
        private readonly string _Query;

        /// <summary>
        /// Initializes a new instance of the <see cref="Delete"/> class.
        /// </summary>
        /// <param name="query">The query.</param>
        public Delete(string query)
        {
            this._Query = query;
        }

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="_Idatabaseconnection">The idatabaseconnection.</param>
        /// <returns>
        /// Return value
        /// </returns>
        public int Execute(IDatabaseconnection _Idatabaseconnection)
        {
            // ExecuteScalar yields the first column of the first result row, or 0 when the
            // statement returns no rows.
            return _Idatabaseconnection.SQLiteConnection.ExecuteScalar<int>(this._Query);
        }
    }
}

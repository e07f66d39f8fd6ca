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
            // Returns the number of rows the statement deleted.
            return _Idatabaseconnection.SQLiteConnection.Execute(this._Query);
        }
    }
}

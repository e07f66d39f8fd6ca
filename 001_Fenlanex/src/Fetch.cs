namespace FenlaNex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Fetch
    /// </summary>
    public class Fetch : IFetch
    {
        private readonly string _Query;

        /// <summary>
        /// Initializes a new instance of the <see cref="Fetch"/> class.
        /// </summary>
        /// <param name="query">The query.</param>
        public Fetch(string query)
        {
            this._Query = query;
        }

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <typeparam name="T">type</typeparam>
        /// <param name="_Idatabaseconnection">The idatabaseconnection.</param>
        /// <returns>
        /// Return value
        /// </returns>
        public List<T> Execute<T>(IDatabaseconnection _Idatabaseconnection)
            where T : new()
        {
            // Columns map to T's properties by name. The query text runs exactly as given.
            return _Idatabaseconnection.SQLiteConnection.Query<T>(this._Query);
        }

        /// <summary>
        /// Executes the single.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="_Idatabaseconnection">The idatabaseconnection.</param>
        /// <returns>Return value</returns>
        public T ExecuteSingle<T>(IDatabaseconnection _Idatabaseconnection)
            where T : new()
        {
            // All matching rows are read before the first is taken. The result is default(T), null
            // for classes, when none match.
            return _Idatabaseconnection.SQLiteConnection.Query<T>(this._Query).FirstOrDefault();
        }
    }
}

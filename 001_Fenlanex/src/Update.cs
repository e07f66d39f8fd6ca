namespace FenlaNex
{
    /// <summary>
    /// Update
    /// </summary>
    /// <typeparam name="T">Type</typeparam>
    /// <seealso cref="FenlaNex.IUpdate" />
    public class Update<T> : IUpdate
    {
        private readonly T t;

        /// <summary>
        /// Initializes a new instance of the <see cref="Update{T}"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public Update(T value)
        {
            t = value;
        }

        /// <summary>
        /// Executes the specified value.
        /// </summary>
        /// <param name="_Idatabaseconnection">The idatabaseconnection.</param>
        /// <returns>Integer value</returns>
        public int Execute(IDatabaseconnection _Idatabaseconnection)
        {
            // Matches the row by primary key and returns the number of rows changed, 0 when no row
            // has that key. SQLite-net throws if T has no primary key.
            return _Idatabaseconnection.SQLiteConnection.Update(t);
        }
    }
}

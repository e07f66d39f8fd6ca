namespace FenlaNex
{
    /// <summary>
    /// Save
    /// </summary>
    /// <typeparam name="T">Type</typeparam>
    /// <seealso cref="FenlaNex.ISave" />
    public class Save<T> : ISave
    {
        private readonly T t;

        /// <summary>
        /// Initializes a new instance of the <see cref="Save{T}"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public Save(T value)
        {
            t = value;
        }

        /// <summary>
        /// Executes the specified value.
        /// </summary>
        /// <param name="_Idatabaseconnection">The idatabaseconnection.</param>
        /// <returns>
        /// integer value
        /// </returns>
        public int Execute(IDatabaseconnection _Idatabaseconnection)
        {
            // A row with the same primary key is replaced, so saving the same item twice does not
            // add a second row.
            return _Idatabaseconnection.SQLiteConnection.InsertOrReplace(t);
        }

        /// <summary>
        /// Executes the without replace.
        /// </summary>
        /// <param name="_Idatabaseconnection">The idatabaseconnection.</param>
        /// <returns>
        /// integer value
        /// </returns>
        public int ExecuteWithoutReplace(IDatabaseconnection _Idatabaseconnection)
        {
            // Plain Insert fails with a constraint error when a row with that primary key already
            // exists.
            return _Idatabaseconnection.SQLiteConnection.Insert(t);
        }
    }
}

namespace FenlaNex
{
    /// <summary>
    /// The get select query string.
    /// </summary>
    public static class GetSelectQueryString
    {
        /// <summary>
        /// Gets the query.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columName">Name of the colum.</param>
        /// <param name="value">The value.</param>
        /// <returns>Query as string</returns>
        public static string GetQuery(string tableName, string columName, string value)
        {
            // query: "SELECT * FROM Person WHERE ID = 1"
            return "SELECT * FROM " + tableName + " WHERE " + columName + " = " + value;
        }

        /// <summary>
        /// Gets the query.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>Query as string</returns>
        public static string GetQuery(string tableName)
        {
            // query: "SELECT * FROM Person"
            return "SELECT * FROM " + tableName;
        }
    }
}

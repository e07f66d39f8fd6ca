namespace FenlaNex
{
    using SQLite;

    /// <summary>
    /// Database connection class
    /// </summary>
    /// <seealso cref="FenlaNex.IDatabaseconnection" />
    public class DatabaseConnection : IDatabaseconnection
    {
        private string _DatabasePath;

        private static DatabaseConnection _databaseConnection;

        /// <summary>
        /// Gets or sets the SQLiteConnection.
        /// </summary>
        public SQLiteConnection SQLiteConnection { get; set; }

        /// <summary>
        /// Gets or sets the database path.
        /// </summary>
        /// <value>
        /// The database path.
        /// </value>
        public string DatabasePath
        {
            get
            {
                return _DatabasePath;
            }

            set
            {
                this._DatabasePath = value;
                // Each assignment opens a new connection at that path and replaces the previous
                // one. Before the first assignment, SQLiteConnection is null.
                this.Connection();
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static DatabaseConnection Instance
        {
            get
            {
                // Created on first read; every caller then shares this one instance and its
                // connection.
                if (_databaseConnection == null)
                {
                    _databaseConnection = new DatabaseConnection();
                }

                return _databaseConnection;
            }
        }

        private void Connection()
        {
            SQLiteConnection = new SQLiteConnection(DatabasePath);
        }
    }
}

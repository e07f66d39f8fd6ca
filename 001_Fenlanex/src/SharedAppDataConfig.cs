namespace FenlaNex
{
    /// <summary>
    /// Shared App Data Config.
    /// </summary>
    public static class SharedAppDataConfig
    {
        private static string dbpath;

        /// <summary>
        /// Gets or sets the local database path.
        /// </summary>
        public static string LocalDatabasePath
        {
            get
            {
                return dbpath;
            }

            set
            {
                dbpath = value;
                // Setting the path opens the shared connection at once, so it must be set before
                // the database is used.
                InilizedDatabase();
            }
        }

        /// <summary>
        /// Gets or sets the pdf path.
        /// </summary>
        public static string PDFPath { get; set; }

        /// <summary>
        /// Inilized the database.
        /// </summary>
        public static void InilizedDatabase()
        {
            DatabaseConnection.Instance.DatabasePath = dbpath;
        }
    }
}

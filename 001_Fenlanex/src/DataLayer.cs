namespace FenlaNex
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Runs the database commands (CreateTabel, Save, Fetch, Update, ClearTabel) on the shared
    /// DatabaseConnection. It never throws: every call reports through EventSendResponse and
    /// returns 0 or null on failure, also when the database is not open yet (no
    /// SharedAppDataConfig.LocalDatabasePath).
    /// </summary>
    /// <seealso cref="FenlaNex.IEventSendResponse" />
    public class DataLayer : IEventSendResponse
    {
        //Event
        public event EventHandler<ResponseCodeEventArgs> EventSendResponse;

        /// <summary>
        /// Creates the table for T, or adds its missing columns. Reported with code 0, as
        /// CodeDataLayer has no code for it.
        /// </summary>
        public int CreateTabel<T>(ICreateTabel createTabel)
        {
            return Execute(connection => createTabel.Execute<T>(connection), 0);
        }

        /// <summary>
        /// Inserts the row, replacing one with the same primary key.
        /// </summary>
        public int Save<T>(Save<T> save)
        {
            return Execute(save.Execute, (int)CodeDataLayer.Save);
        }

        /// <summary>
        /// Inserts the row; fails when one with the same primary key exists.
        /// </summary>
        public int SaveWithoutReplace<T>(Save<T> save)
        {
            return Execute(save.ExecuteWithoutReplace, (int)CodeDataLayer.Save);
        }

        /// <summary>
        /// Updates the row with the same primary key.
        /// </summary>
        public int Update<T>(Update<T> update)
        {
            return Execute(update.Execute, (int)CodeDataLayer.Update);
        }

        /// <summary>
        /// Reads all rows of the query; null on failure.
        /// </summary>
        public List<T> Fetch<T>(IFetch fetch) where T : new()
        {
            return Execute(connection => fetch.Execute<T>(connection), (int)CodeDataLayer.Fetch);
        }

        /// <summary>
        /// Reads the first row of the query; null (default) when there is none or on failure.
        /// </summary>
        public T FetchSingle<T>(IFetch fetch) where T : new()
        {
            return Execute(connection => fetch.ExecuteSingle<T>(connection), (int)CodeDataLayer.Fetch);
        }

        /// <summary>
        /// Deletes every row of the table.
        /// </summary>
        public int ClearTable(IClearTable clearTable, string tableName)
        {
            return Execute(connection => clearTable.Execute(tableName, connection), (int)CodeDataLayer.Clear);
        }

        /// <summary>
        /// Runs the command and reports Result success or failed with the given code; an exception
        /// is reported with CodeException.Exception and its text.
        /// </summary>
        private TResult Execute<TResult>(Func<IDatabaseconnection, TResult> command, int code)
        {
            DbResponse response = DbResponse.failed;
            string message = string.Empty;
            TResult result = default(TResult);
            try
            {
                IDatabaseconnection databaseConnection = DatabaseConnection.Instance;
                if (databaseConnection.SQLiteConnection == null)
                {
                    message = "The local database is not open.";
                }
                else
                {
                    result = command(databaseConnection);
                    response = DbResponse.success;
                }
            }
            catch (Exception ex)
            {
                code = (int)CodeException.Exception;
                message = ex.Message;
            }
            EventSendResponse?.Invoke(this, new ResponseCodeEventArgs { Result = (int)response, Code = code, Message = message });
            return result;
        }
    }
}

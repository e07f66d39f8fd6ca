namespace FenlaNex.Droid
{
    /// <summary>
    /// Holds the result codes a view model reports in OperationEventArgs.Result.
    /// </summary>
    public class RequestManager
    {
        /// <summary>
        /// 0 is success and 1 an error with a message, as the library raises them.
        /// </summary>
        public enum Results
        {
            OK = 0,
            ERROR = 1
        }
    }
}

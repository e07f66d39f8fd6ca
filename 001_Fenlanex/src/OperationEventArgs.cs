namespace FenlaNex
{
    using System;

    /// <summary>
    /// The result a view model sends to the screen: which stage ended and whether it succeeded.
    /// </summary>
    public class OperationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message shown to the user.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the stage: 0 validation, 1 service, 2 database, 3 internet connectivity
        /// (EnumOperation).
        /// </summary>
        public int Opeartaion { get; set; }

        /// <summary>
        /// Gets or sets the result: 0 success, 1 fail, 2 exception (EnumResult).
        /// </summary>
        public int Result { get; set; }
    }
}

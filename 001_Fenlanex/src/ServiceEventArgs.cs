namespace FenlaNex
{
    using System;

    /// <summary>
    /// The outcome of one API call, raised by every service through ServiceEvent.
    /// </summary>
    public class ServiceEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message shown to the user.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the result: 0 success, 1 fail, 2 exception (EnumResult).
        /// </summary>
        public int Result { get; set; }
    }
}

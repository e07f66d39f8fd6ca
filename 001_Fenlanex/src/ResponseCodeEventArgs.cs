namespace FenlaNex
{
    using System;

    /// <summary>
    /// ResponseCode EventArgs
    /// </summary>
    public class ResponseCodeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        public int Code { get; set; }
    }
}

namespace FenlaNex
{
    using System;

    /// <summary>
    /// A validator's verdict: Result 0 with an empty message when valid, otherwise Result 1 with
    /// the first error.
    /// </summary>
    public class ValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the first error message, empty when valid.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the result: 0 valid, 1 invalid.
        /// </summary>
        public int Result { get; set; }
    }
}

namespace FenlaNex
{
    using System;

    /// <summary>
    /// A dashboard result together with the code of the call it belongs to.
    /// </summary>
    public class DashbordOpeartaionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message shown to the user.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the result: 0 success, 1 fail, 2 exception (EnumResult).
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// Gets or sets the call's APIConstant number; -1 when no call was made.
        /// </summary>
        public int ServiceNameCode { get; set; }
    }
}

using System;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Raised by the dialogs' button and close events; it carries no data.
    /// </summary>
    public class DialogEventArg : EventArgs
    {
    }
}

using System;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Tells a list's listener which row was tapped.
    /// </summary>
    public class ClickEventArgs : EventArgs
    {
        public int Position { get; set; }
    }
}

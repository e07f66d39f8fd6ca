using System;
using Android.Views;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Data of a navigation drawer event: the drawer view, how far it is open (0 to 1) while it
    /// slides, and the new drawer state when the state changes.
    /// </summary>
    public class ActionBarDrawerEventArgs : EventArgs
    {
        public View DrawerView { get; set; }

        public float SlideOffset { get; set; }

        public int NewState { get; set; }
    }
}

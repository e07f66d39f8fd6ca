/*
 * Declares the handler signature for drawer-change events that carry ActionBarDrawerEventArgs.
 */
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;

namespace FenlaNex.Droid
{
    public delegate void ActionBarDrawerChangedEventHandler(object s, ActionBarDrawerEventArgs e);
}

using Android.App;
using Android.Support.V4.Widget;
using Android.Views;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The drawer toggle of the main screen; it raises DrawerOpened when the drawer has opened.
    /// </summary>
    public class MyActionBarDrawerToggle : Android.Support.V7.App.ActionBarDrawerToggle
    {
        //Event
        public event ActionBarDrawerChangedEventHandler DrawerOpened;

        public MyActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
            : base(activity, drawerLayout, toolbar, openDrawerContentDescRes, closeDrawerContentDescRes)
        {
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            DrawerOpened?.Invoke(this, new ActionBarDrawerEventArgs { DrawerView = drawerView });
        }
    }
}

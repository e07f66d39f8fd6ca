/*
 * Loads a drawable resource and sets it as a compound drawable on one side of an EditText or
 * Button. Both overloads get the drawable from SetVectorDrawableIcon and then choose the side from
 * position.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Graphics.Drawable;
using Android.Widget;

namespace FenlaNex.Droid
{
    class VectoreDrawablePreLollipop
    {
        public void SetVectorForPreLollipop(EditText edittext, int resourceId, Context activity, int position)
        {
            Drawable changeIcon = SetVectorDrawableIcon(activity, resourceId);
            // Position 1 is left, 2 right, 3 top and 4 bottom; any other value changes nothing,
            // though the drawable is still loaded.
            switch (position)
            {
                case 1:
                    edittext.SetCompoundDrawablesWithIntrinsicBounds(changeIcon, null, null, null);
                    break;
                case 2:
                    edittext.SetCompoundDrawablesWithIntrinsicBounds(null, null, changeIcon, null);
                    break;
                case 3:
                    edittext.SetCompoundDrawablesWithIntrinsicBounds(null, changeIcon, null, null);
                    break;
                case 4:
                    edittext.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, changeIcon);
                    break;
                default:
                    break;
            }

        }
        public void SetVectorForPreLollipop(Button button, int resourceId, Context activity, int position)
        {
            Drawable changeIcon = SetVectorDrawableIcon(activity, resourceId);
            switch (position)
            {
                case 1:
                    button.SetCompoundDrawablesWithIntrinsicBounds(changeIcon, null, null, null);
                    break;
                case 2:
                    button.SetCompoundDrawablesWithIntrinsicBounds(null, null, changeIcon, null);
                    break;
                case 3:
                    button.SetCompoundDrawablesWithIntrinsicBounds(null, changeIcon, null, null);
                    break;
                case 4:
                    button.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, changeIcon);
                    break;
                // Only the Button overload has case 5, which clears all four drawables; resourceId
                // is still loaded and unused.
                case 5:
                    button.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
                    break;
                default:
                    break;
            }

        }

        private Drawable SetVectorDrawableIcon(Context activity, int resourceId)
        {
            Drawable changeIcon;
            // Below Lollipop (API 21) the framework cannot inflate vector XML, so the support
            // library's compat class does it.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                changeIcon = VectorDrawableCompat.Create(activity.Resources, resourceId, activity.Theme);

            }
            else
            {
                // This GetDrawable overload with a theme is itself only available from API 21,
                // which is why it sits in this branch.
                changeIcon = activity.Resources.GetDrawable(resourceId, activity.Theme);
            }
            return changeIcon;
        }

    }
}

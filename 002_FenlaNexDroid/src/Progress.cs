using Android.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using System;
using FenlaNex;

namespace FenlaNex.Droid {
	/// <summary>
	/// Class used to show and hide Progress Dialog.
	/// </summary>
	public class Progress {
        /// <summary>
        /// The AlertDialog.
        /// </summary>
        private AlertDialog mAlertDialog;

		/// <summary>
		/// The context.
		/// </summary>
		private readonly Context mContext;
        /// <summary>
        /// Initializes a new instance of the <see cref="Progress"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public Progress(Context context)
            {
                this.mContext = context;
            }
        /// <summary>
        /// Show the AlertDialog.
        /// </summary>
        public void Show()
        {
            try
            {
                // One still showing from an earlier Show is closed first, so Dismiss reaches the
                // one on screen.
                Dismiss();
                // Not cancelable, so back presses and outside taps never close it; only Dismiss
                // does.
                AlertDialog.Builder dialog = new AlertDialog.Builder(mContext);
                LayoutInflater inflater = (LayoutInflater)mContext.GetSystemService(Context.LayoutInflaterService);
                View view = inflater.Inflate(Resource.Layout.custom_layout_progress, null);
                dialog.SetView(view);
                dialog.SetCancelable(false);
                mAlertDialog = dialog.Create();
                if (!mAlertDialog.IsShowing)
                {
                    mAlertDialog.Show();
                }
            }
            catch (Java.Lang.Exception ex)
            {
                // Only Java exceptions are caught here; .NET exceptions reach the caller.
                LogWrapper.Info(ex.Message);
            }
        }

        public void Show(string message)
        {
            try
            {
                Dismiss();
                AlertDialog.Builder dialog = new AlertDialog.Builder(mContext);
                LayoutInflater inflater = (LayoutInflater)mContext.GetSystemService(Context.LayoutInflaterService);
                View view = inflater.Inflate(Resource.Layout.custom_layout_progress, null);
                // The layout must hold tvloadermsg. Without it a NullReferenceException is thrown,
                // which the Java-only catch does not handle.
                view.FindViewById<TextView>(Resource.Id.tvloadermsg).Text = message;
                dialog.SetView(view);
                dialog.SetCancelable(false);
                mAlertDialog = dialog.Create();
                if (!mAlertDialog.IsShowing)
                {
                    mAlertDialog.Show();
                }
            }
            catch (Java.Lang.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }



        /// <summary>
        /// Hide the AlertDialog.
        /// </summary>
        public void Dismiss()
            {
                try
                {
                    // Does nothing when Show never ran or the dialog is already closed. Any
                    // exception from Dismiss is swallowed.
                    if (mAlertDialog != null)
                    {
                        if (mAlertDialog.IsShowing)
                        {
                            mAlertDialog.Dismiss();
                        }
                    }
                }
                catch (Exception) { }
            }
        }
}

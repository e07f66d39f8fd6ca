/*
 * Clickable span that raises ClickHereClickListener with an empty DialogEventArg when tapped,
 * drawing its text blue in the default typeface.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Text;
using Android.Views;
using System;

namespace FenlaNex.Droid
{
    public class UnderLineText : ClickableSpan
    {
        public event EventHandler<DialogEventArg> ClickHereClickListener;
        public View.IOnClickListener onClickListener;

        void OnClickHereClick(DialogEventArg args)
        {
            ClickHereClickListener?.Invoke(this, args);
        }

        /// <summary>
        /// Handle constructor the Xamarin runtime uses when wrapping an existing Java instance.
        /// </summary>
        public UnderLineText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public UnderLineText()
        {
            
        }

        public override void OnClick(View widget)
        {
            OnClickHereClick(new DialogEventArg());
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            base.UpdateDrawState(ds);
            ds.Color = Color.Blue;
            ds.SetTypeface(Typeface.Default);
            // Set after the base call, which turns underlining on, so the text shows without one.
            ds.UnderlineText = false;
        }
    }
}

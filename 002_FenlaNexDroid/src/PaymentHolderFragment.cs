/*
 * Hosts a two-tab payment screen in which the payment and history text views act as tabs, swapping
 * the matching child fragment into paymentFragmentContainer. OnViewCreated resolves the views,
 * attaches the click handlers and then shows the payment tab. Each tap logs an analytics event,
 * flips the Selected states so one tab is highlighted, and replaces the child with a fresh
 * fragment instance.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.App;

using Android.Graphics;
using Android.Support.V4.Graphics;

namespace FenlaNex.Droid
{
    public class PaymentHolderFragment : Fragment
    {
        #region Variables
        private TextView _textViewPayment;
        private TextView _textViewHistory;
        #endregion
        #region Constructor
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_layout_payment_holder, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                base.OnViewCreated(view, savedInstanceState);
                UIReference(view);
                UIClickEvent();
                SetPaymentSelected();
                // Initial tab content, loaded again whenever the view is recreated.
                NavigateTo(new PaymentFragment());
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }
        #endregion

        #region Helpers Method
        private void UIReference(View view)
        {
            // LogEvent gets the activity context here, before any tab click handler can log
            // through it.
            LogEvent.SetContext(Activity);
            _textViewPayment = view.FindViewById<TextView>(Resource.Id.textViewPayment);
            _textViewPayment.Selected = true;
            _textViewHistory = view.FindViewById<TextView>(Resource.Id.textViewHistory);
        }

        private void UIClickEvent()
        {
            _textViewPayment.Click += (sender, e) =>
            {
                LogEvent.CE_MakePaymentTabClick();
                SetPaymentSelected();
                NavigateTo(new PaymentFragment());
            };
            _textViewHistory.Click += (sender, e) =>
            {
                LogEvent.CE_AccountActivityTabClick();
                SetHistorySelected();
                NavigateTo(new TransactionHistoryFragment());
            };
        }

        private void SetPaymentSelected()
        {
            _textViewPayment.Selected = true;
            _textViewHistory.Selected = false;
        }

        private void SetHistorySelected()
        {
            _textViewPayment.Selected = false;
            _textViewHistory.Selected = true;
        }

        /// <summary>
        /// Hides the keyboard, then replaces whatever child is in the container, with a fade.
        /// CommitAllowingStateLoss avoids an exception when called after state is saved, but that
        /// change may then be lost on restore.
        /// </summary>
        public void NavigateTo(Fragment newFragment)
        {
            AppManager.getInstance().hideKeyBoard(Activity);
            FragmentManager fragmentManager = ChildFragmentManager;
            FragmentTransaction fragmentTransaction = fragmentManager.BeginTransaction();
            fragmentTransaction.Replace(Resource.Id.paymentFragmentContainer, newFragment);
            fragmentTransaction.SetTransition(FragmentTransaction.TransitFragmentFade);
            fragmentTransaction.CommitAllowingStateLoss();
        }
        #endregion
    }
}

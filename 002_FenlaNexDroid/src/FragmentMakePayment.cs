namespace FenlaNex.Droid
{
    /// <summary>
    /// The secure payment page (Arguments[PrefUrl], the PaymentUrl of /Payment). The hosted page
    /// ends on an address containing AppConstant.URL_SUCCESS ("successfully") or URL_CANCELED
    /// ("cancelled"); either one closes the screen through ActivityMain.MakePaymentCallback.
    /// </summary>
    public class FragmentMakePayment : FragmentSecurePage
    {
        protected override string LoadingMessage => AppConstant.TAKINGYOU_PAYMENT;

        protected override string DoneUrl => AppConstant.URL_SUCCESS;

        protected override void PageDone(bool done)
        {
            if (done)
            {
                LogEvent.PayEcommercePurchase();
                ToastWrapper.ShowToast(Activity, AppConstant.PAYMENT_WAS_SUCCESSFULLY);
            }
            else
            {
                ToastWrapper.ShowToast(Activity, AppConstant.PAYMENT_HAS_BEEN_CANCELLED);
            }
            ((ActivityMain)Activity).MakePaymentCallback(done);
        }
    }
}

namespace FenlaNex.Droid
{
    /// <summary>
    /// The secure page that replaces the auto-pay card (Arguments[PrefUrl], the PaymentUrl of
    /// /UpdatePayment). The hosted page ends on an address containing AppConstant.URL_UPDATED
    /// ("updated") or URL_CANCELED ("cancelled"); either one returns to Payment through
    /// ActivityMain.UpdatePaymentInfoCallback.
    /// </summary>
    public class FragmentUpdatePaymentInfo : FragmentSecurePage
    {
        protected override string LoadingMessage => AppConstant.TAKINGYOU_UPDATE_PAYMENT;

        protected override string DoneUrl => AppConstant.URL_UPDATED;

        protected override void PageDone(bool done)
        {
            ToastWrapper.ShowToast(Activity, done ? AppConstant.PAYMENT_DETAILS_HAVE_BEEN_UPDATED : AppConstant.TRANSACTION_HAS_BEEN_CANCELLED);
            ((ActivityMain)Activity).UpdatePaymentInfoCallback();
        }
    }
}

/*
 * Collects references to the widgets of a payment screen so other code can use them as plain
 * public fields. The constructor only stores the root view. SetReference then looks up each radio
 * button, layout, text view, edit text, button and image by resource id. Until SetReference runs,
 * every widget field is null, so callers must call it first. It also sets some starting state: the
 * change-card text is underlined, three message layouts are hidden, and the first
 * select-payment-amount text is hidden. The layout must contain each id these calls dereference.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    public class PaymentControl
    {

        /// <summary>
        /// Root of the inflated layout; every lookup searches this view and its descendants.
        /// </summary>
        private View ViewRef;

        public RadioButton RadioButtonPayInFull;
        public RadioButton RadioButtonPayWithDifferentCard;
        public RadioButton RadioButtonPayPastDue;
        public RadioButton RadioButtonPayOtherAmount;
        public RadioButton RadioButtonExistCard;
        public RadioButton RadioButtonOtp;
        public RadioButton RadioButtonEnrollInPay;

        public LinearLayout LinearlayoutPaywithdifercard;
        public LinearLayout LinearlayoutPayDifferOption;
        public LinearLayout LinearlayoutPayinFull;
        public LinearLayout LinearlayoutPayPastdue;
        public LinearLayout LinearlayoutPayOtherAmount;
        public LinearLayout LinearlayoutPayWithExistCard;
        public LinearLayout LinearlayoutEnrollInAuto;
        public LinearLayout LinearlayoutOtp;
        public LinearLayout LinearLayoutUpdatePayment;

        public TextView TextViewPayDate;
        public TextView TextViewPayInFullAmount;
        public TextView TextViewPayInFullCent;
        public TextView TextViewPayPastDueAmount;
        public TextView TextViewPayPastDueCent;
        public TextView TextViewCard;
        public TextView TextViewLast4Digit;
        public TextView TextViewWarningNextPaymentDate;
        public TextView TextViewCreditAmount;
        public TextView TextViewCreditAmountCent;
        public TextView TextViewChangeCard;
        public TextView TextViewErrorMessage;
        public TextView TextViewPaymentCycle;
        public TextView TextViewPaymentCycle2;
        public TextView TextViewCardExpiry;
        public EditText EdittextPayAmount;

        public LinearLayout LinearLayoutMessageAutoPay;
        public LinearLayout LinearLayoutMessageCreditBalance;
        public LinearLayout LinearLayoutMessagePastDue;

        public TextView TextViewSelectPaymentAmount1;
        public TextView TextViewSelectPaymentAmount2;

        public Button ButtonPaymentNow;
        public ImageView ImageViewExistCard;
        public TextView TextViewPayWithCard;

        /// <summary>
        /// No lookup happens here, so the widget fields stay null until SetReference is called.
        /// </summary>
        public PaymentControl(View view)
        {
            ViewRef = view;
        }

        /// <summary>
        /// Each FindViewById returns null when its id is missing from the layout. Most fields just
        /// keep that null, but the lines that set underline or visibility dereference the result at
        /// once and throw NullReferenceException there.
        /// </summary>
        public void SetReference()
        {
            RadioButtonPayInFull = ViewRef.FindViewById<RadioButton>(Resource.Id.radioButtonPayInFull);
            RadioButtonPayWithDifferentCard = ViewRef.FindViewById<RadioButton>(Resource.Id.radioButtonPayWithDifferentCard);
            RadioButtonPayPastDue = ViewRef.FindViewById<RadioButton>(Resource.Id.radioButtonPayPastDue);
            RadioButtonPayOtherAmount =
                ViewRef.FindViewById<RadioButton>(Resource.Id.radioButtonPayOtherAmount);
            RadioButtonExistCard =
                ViewRef.FindViewById<RadioButton>(Resource.Id.radioButtonExistCard);
            RadioButtonOtp =
                ViewRef.FindViewById<RadioButton>(Resource.Id.radioButtonOtp);
            RadioButtonEnrollInPay =
                ViewRef.FindViewById<RadioButton>(Resource.Id.radioButtonEnrollInPay);

            LinearLayoutUpdatePayment =
                ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutUpdatePayment);
            TextViewPayDate =
                ViewRef.FindViewById<TextView>(Resource.Id.textViewPayDate);
            TextViewPayInFullAmount =
                ViewRef.FindViewById<TextView>(Resource.Id.textViewPayInFullAmount);
            TextViewPayInFullCent =
                ViewRef.FindViewById<TextView>(Resource.Id.textViewPayInFullCent);
            TextViewPayPastDueAmount =
                ViewRef.FindViewById<TextView>(Resource.Id.textViewPayPastDueAmount);
            TextViewPayPastDueCent =
                ViewRef.FindViewById<TextView>(Resource.Id.textViewPayPastDueCent);
            TextViewWarningNextPaymentDate =
               ViewRef.FindViewById<TextView>(Resource.Id.textViewWaningNextPaymentDate);
            TextViewCreditAmount =
              ViewRef.FindViewById<TextView>(Resource.Id.textViewCreditAmount);
            TextViewCreditAmountCent=
              ViewRef.FindViewById<TextView>(Resource.Id.textViewCreditAmountCent);
            TextViewChangeCard=
              ViewRef.FindViewById<TextView>(Resource.Id.textViewChangeCard);
            // |= adds the underline flag while keeping the paint flags the layout already set,
            // such as anti-aliasing.
            TextViewChangeCard.PaintFlags |= PaintFlags.UnderlineText;
            TextViewErrorMessage = 
                ViewRef.FindViewById<TextView>(Resource.Id.textViewErrorMessage);
            TextViewCard =
               ViewRef.FindViewById<TextView>(Resource.Id.textViewCard);
            TextViewLast4Digit =
               ViewRef.FindViewById<TextView>(Resource.Id.textViewLast4Digit);
            TextViewCardExpiry =
              ViewRef.FindViewById<TextView>(Resource.Id.textViewCardExpiry);
            TextViewPayWithCard = 
                ViewRef.FindViewById<TextView>(Resource.Id.textViewPayWithCard);
            TextViewPaymentCycle2 =
              ViewRef.FindViewById<TextView>(Resource.Id.textViewPaymentCycle2);
            LinearlayoutPaywithdifercard =
                ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutPaywithdifercard);
            // This id starts with lowercase linearlayout, unlike the neighbouring linearLayout
            // ids, and must match the layout exactly.
            LinearlayoutPayDifferOption =
                ViewRef.FindViewById<LinearLayout>(Resource.Id.linearlayoutPayDifferOption);
            LinearlayoutPayinFull =
                ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutPayinFull);
            
            LinearlayoutPayPastdue =
                ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutPayPastdue);
            LinearlayoutPayOtherAmount =
                ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutPayOtherAmount);
            LinearlayoutPayWithExistCard =
                ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutPayWithExistCard);
            LinearlayoutEnrollInAuto =
               ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutEnrollInAuto);
            LinearlayoutOtp =
              ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutOtp);
            LinearLayoutMessageAutoPay= ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutMessageAutoPay);
            // Gone also removes the layout's space from its parent, unlike Invisible. These
            // message blocks start hidden whatever the XML says, until a caller shows them.
            LinearLayoutMessageAutoPay.Visibility = ViewStates.Gone;
            LinearLayoutMessageCreditBalance = ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutMessageCreditBalance);
            LinearLayoutMessageCreditBalance.Visibility = ViewStates.Gone;
            LinearLayoutMessagePastDue = ViewRef.FindViewById<LinearLayout>(Resource.Id.linearLayoutMessagePastDue);
            LinearLayoutMessagePastDue.Visibility = ViewStates.Gone;
            TextViewSelectPaymentAmount1 = ViewRef.FindViewById<TextView>(Resource.Id.textViewSelectPaymentAmount1);
            // Only the first select-amount text is hidden at setup; TextViewSelectPaymentAmount2
            // keeps the visibility set in the layout XML.
            TextViewSelectPaymentAmount1.Visibility = ViewStates.Gone;
            TextViewSelectPaymentAmount2 = ViewRef.FindViewById<TextView>(Resource.Id.textViewSelectPaymentAmount2);
            TextViewPaymentCycle= ViewRef.FindViewById<TextView>(Resource.Id.textViewPaymentCycle);
            ButtonPaymentNow= ViewRef.FindViewById<Button>(Resource.Id.buttonPaymentNow);
            // Holds the free-form amount. This class reads nothing from it and adds no input
            // filter or validation.
            EdittextPayAmount =  ViewRef.FindViewById<EditText>(Resource.Id.edittextPayAmount);
            ImageViewExistCard = ViewRef.FindViewById<ImageView>(Resource.Id.imageViewExistCard);
        }
    }
}

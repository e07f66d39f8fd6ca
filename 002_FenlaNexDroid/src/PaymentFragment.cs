/*
 * Runs the make-payment screen of an Android support fragment. It loads the account from a payment
 * view model and shows the amount rows split into whole and cent parts, along with card details
 * and the past-due, credit, auto-pay or payment-disabled messages. When Pay Now is tapped, the
 * user's radio choices are copied into a new PaymentModel and sent through the same view model.
 * Results come back through three OperationEvent handlers that dismiss progress, show dialogs,
 * navigate to a returned URL or reset the selections. Each OnResume signs in again with stored
 * credentials, and a successful sign-in with a validated email calls PopulateData again.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace FenlaNex.Droid
{
  /// <summary>
  /// Implements View.IOnKeyListener so that OnKey can filter keys typed into the other-amount
  /// EditText; UIClickEvents registers the fragment as that listener.
  /// </summary>
  class PaymentFragment : Android.Support.V4.App.Fragment, View.IOnKeyListener
  {
    /// <summary>
    /// Holds every view reference used here. It is created in UIReference, so no method that reads
    /// it may run before OnViewCreated.
    /// </summary>
    PaymentControl _control;
    /// <summary>
    /// Created lazily on the first change-card alert and reused afterwards; each call to
    /// ShowChangeCardAlert sets the message and buttons again.
    /// </summary>
    Android.Support.V7.App.AlertDialog.Builder
                _alertDialog;
    /// <summary>
    /// Selector values that the three amount-row click handlers pass to RadioButtonClickChanges.
    /// </summary>
    public const int RadioPayInFull = 1;
    public const int RadioPayPastDue = 2;
    public const int RadioPayOtherAmount = 3;
    View _view;
    ActivityMain _mainActivity;
    /// <summary>
    /// Rebuilt on each Pay Now click, so it stays null until the first click;
    /// PaymentSuccessfullDialoge reads its Amount for the purchase event.
    /// </summary>
    PaymentModel _paymentModel;
    ViewModelPayment _paymentViewModel;
    ViewModelUpdatePayment _updatePaymentViewModel;
    UpdatePaymentModel _updatePaymentModel;
    /// <summary>
    /// Snapshot of the view model's Account, first set in UIClickEvents and refreshed by every
    /// PopulateData call; Pay Now does nothing while it is null.
    /// </summary>
    Account _account;
    Progress _progress;
    SignInViewModel _signInViewModel;
    /// <summary>
    /// Default shared preferences; CallLogin reads the stored email, password and device id from
    /// here.
    /// </summary>
    ISharedPreferences _preferences;

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // Inflated with attachToRoot false, because the fragment manager attaches the returned view;
      // it is kept in _view so UIReference can build PaymentControl from it.
      _view = inflater.Inflate(Resource.Layout.payment_layout, container, false);
      return _view;
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
      base.OnViewCreated(view, savedInstanceState);
      _progress = new Progress(Activity);
      // Order matters: UIReference creates _control and the sign-in view model, UIClickEvents
      // creates _paymentViewModel, and PopulateData uses all of them. Calling PopulateData earlier
      // would throw inside its own catch and leave the screen unfilled.
      UIReference();
      UIClickEvents();
      PopulateData();


    }
    public override void OnActivityCreated(Bundle savedInstanceState)
    {
      try
      {
        base.OnActivityCreated(savedInstanceState);
      }
      catch (System.Exception ex)
      {
        // A failure in the base call is logged and not rethrown, so fragment setup continues.
        LogWrapper.Info(ex.Message);
      }
    }

    public override void OnResume()
    {
      base.OnResume();
      LogEvent.SetCurrentScreen((AppCompatActivity)Activity, AnalyticsConst.ScreenName.PayMakePayment,null);
      // Runs on every resume, including the first. The sign-in handler calls PopulateData on
      // success, so the screen refreshes after the user returns from another screen.
      CallLogin();
    }

    private void PopulateData()
    {
      try
      {
        // Reloads the dashboard data on each call, so a repopulation after sign-in reads whatever
        // Account the view model now holds.
        _paymentViewModel.GetDashboardData();
        _account = _paymentViewModel.Account;
        // With no account, every field keeps its layout default and the card and pay-now setup
        // below is skipped.
        if (_account != null)
        {
          _control.TextViewPaymentCycle.Text = _paymentViewModel.GetPaymentCycle();
          // The second cycle label carries the same text; SetupUI and
          // ShowWarningMessagePaymentDisable swap which one of the two is visible.
          _control.TextViewPaymentCycle2.Text = _control.TextViewPaymentCycle.Text;
          SetPayinFullAmount();
          SetPastDueAmount();

          // DateTime.MinValue is treated as no lease start date, and the due-date text is left
          // unchanged.
          if (_account.LeaseBeginDate != DateTime.MinValue)
          {
            _control.TextViewPayDate.Text = _paymentViewModel.GetPaymentDueDate();
          }
          if (!string.IsNullOrEmpty(_account.CreditCardLastFour))
          {
            _control.TextViewLast4Digit.Text = "Card ending in " + _account.CreditCardLastFour;
          }
          SetCardImage(_account);

          // Runs before ShouldShowChangeCardOnFile, which may PerformClick the different-card row
          // and change the selection state.
          SetPrePostInstall();
          ShouldShowChangeCardOnFile();
        }

      }
      catch (System.Exception ex)
      {
        LogWrapper.Info(ex.Message);
      }
    }

    private void SetPrePostInstall()
    {
      try
      {
        // A pre-install or post-install account gets the disabled message and a disabled Pay Now
        // button. SetupUI is skipped entirely, so the past-due, credit and auto-pay sections keep
        // their layout state and the auto-pay user property is not set.
        if (_paymentViewModel.Account.IsPreInstall || _paymentViewModel.Account.IsPostInstall)
        {
          ShowWarningMessagePaymentDisable();
          _control.ButtonPaymentNow.SetBackgroundColor(Android.Graphics.Color.ParseColor(GetString(Resource.Color.black_button_disable)));
          _control.ButtonPaymentNow.Enabled = false;
        }
        else
        {
          SetupUI();
        }
      }
      catch (System.Exception ex)
      {
        LogWrapper.Info(ex.Message);
      }

    }

    private void SetupUI()
    {
      try
      {
        // Hides the sections first so that each call starts from the same state; the branches
        // below only make sections visible.
        _control.LinearlayoutPayPastdue.Visibility = ViewStates.Gone;
        _control.LinearLayoutMessagePastDue.Visibility = ViewStates.Gone;
        _control.TextViewPaymentCycle2.Visibility = ViewStates.Gone;

        // The branches are checked in order and only the first match runs. Examples: a balance of
        // 0 with a non-autopay type hits this branch, which only re-hides sections. A balance of
        // 25 on auto-pay hits the second branch and shows no auto-pay warning. A balance of 0 on
        // auto-pay falls through to the last branch and shows the warning.
        if (_account != null && _account.AccountBalance == 0 && (_account.PaymentType != "Auto-Credit Card"))
        {
          _control.LinearlayoutPayPastdue.Visibility = ViewStates.Gone;
          _control.LinearLayoutMessagePastDue.Visibility = ViewStates.Gone;
        }
        else if (_account != null && _account.AccountBalance > 0)
        {
          _control.TextViewErrorMessage.Text = GetString(Resource.String.message_consider_paying);
          _control.LinearlayoutPayPastdue.Visibility = ViewStates.Visible;
          _control.LinearLayoutMessagePastDue.Visibility = ViewStates.Visible;
          _control.TextViewPaymentCycle.Visibility = ViewStates.Gone;
          _control.TextViewPaymentCycle2.Visibility = ViewStates.Visible;
        }
        else if (_account != null && _account.TotalDue < 0 && _account.PaymentType == "Auto-Credit Card"
          && _account.AccountBalance < 0)
        {
          ShowWarningMessage();
          SetCreditAmountInMessage();
        }
        else if (_account != null && _account.TotalDue < 0 && (_account.PaymentType != "Auto-Credit Card")
          && _account.AccountBalance < 0)
        {
          SetCreditAmountInMessage();
        }
        else if (_account != null && _account.PaymentType == "Auto-Credit Card")
        {
          ShowWarningMessage();
        }
        // Runs after the branches because it reads the auto-pay message visibility that
        // ShowWarningMessage may have just set.
        SetUserPropertyAutoPayEnroll();
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }

    }

    private void SetCardImage(Account account)
    {
      try
      {
        // LastPaymentCCType is an int matched against CardType values cast to int; any value not
        // listed falls to the generic card image and "Other Card".
        switch (account.LastPaymentCCType)
        {
          case (int)CardType.Visa:
            _control.ImageViewExistCard.SetImageResource(Resource.Drawable.visa_new);
            _control.TextViewCard.Text = "Visa Card";
            break;
          case (int)CardType.MasterCard:
            _control.ImageViewExistCard.SetImageResource(Resource.Drawable.mastercard_new);
            _control.TextViewCard.Text = "Master Card";
            break;
          case (int)CardType.Discover:
            _control.ImageViewExistCard.SetImageResource(Resource.Drawable.discover);
            _control.TextViewCard.Text = "Discover Card";
            break;
          case (int)CardType.Amex:
            _control.ImageViewExistCard.SetImageResource(Resource.Drawable.ic_amex);
            _control.TextViewCard.Text = "American Express Card";
            break;
          default:
            _control.ImageViewExistCard.SetImageResource(Resource.Drawable.default_card);
            _control.TextViewCard.Text = "Other Card";
            break;
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }



    private void UIReference()
    {
      LogEvent.SetContext(Activity);
      // Wraps the inflated view; every later _control access depends on this instance.
      _control = new PaymentControl(_view);
      _control.SetReference();
      _mainActivity = (ActivityMain)Activity;
      _preferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Activity);
      _signInViewModel = new SignInViewModel();
      // Subscribed each time the view is created; CallLogin's results arrive in
      // ViewModelSignIn_opeartaionEvent.
      _signInViewModel.OpeartaionEvent += ViewModelSignIn_opeartaionEvent;

    }

    private void UIClickEvents()
    {
      _control.LinearlayoutPayinFull.Click += LinearLayoutPayInFull_Click;
      _control.LinearlayoutPayOtherAmount.Click += LinearLayoutPayOtherAmount_Click;
      _control.LinearlayoutPayPastdue.Click += LinearLayoutPayPastDue_Click;
      _control.LinearlayoutPaywithdifercard.Click += LinearLayoutPaywithCard_Click;
      _control.LinearlayoutPayWithExistCard.Click += LinearlayoutPayWithExistCard_Click;
      _control.LinearlayoutOtp.Click += LinearLayoutOtp_Click;
      _control.LinearlayoutEnrollInAuto.Click += LinearLayoutEnrollInPay_Click;
      // Routes key events from the amount field to OnKey.
      _control.EdittextPayAmount.SetOnKeyListener(this);
      _control.ButtonPaymentNow.Click += ButtonPaymentNow_Click;
      _control.LinearLayoutUpdatePayment.Click += TextViewUpdatePaymentInfo_Click;

      _paymentViewModel = new ViewModelPayment();
      // Loads the account here as well, so _account is set before PopulateData runs. The result
      // handler is attached after this load.
      _paymentViewModel.GetDashboardData();
      _account = _paymentViewModel.Account;
      _paymentViewModel.OperationEvent += ViewModelPayment_opeartaionEvent;

      _updatePaymentViewModel = new ViewModelUpdatePayment();
      _updatePaymentViewModel.OpeartaionEvent += ViewModelUpdatePayment_OpeartaionEvent;
    }

    void ViewModelPayment_opeartaionEvent(object sender, OperationEventArgs e)
    {
      string message = string.Empty;
      try
      {
        _progress.Dismiss();
        // A failure logs two analytics events and shows the message. A success goes to
        // PaymentSuccessResponse. Any other result code only dismisses the progress dialog.
        if (e.Result == (int)ServiceResult.Failed)
        {
          message = e.Message;
          LogEvent.CE_PayFormFieldError(message);
          LogEvent.CE_PayFormSubmitError(message);
        }
        else if (e.Result == (int)ServiceResult.Success)
        {
          PaymentSuccessResponse();
        }

        if (!string.IsNullOrEmpty(message))
        {
          ShowPopUpDialog(message);
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }


    /// <summary>
    /// Both checks can pass: a payment URL opens the make-payment screen, and a transaction id
    /// shows the success dialog and clears the selections. CallLogin always runs afterwards to
    /// refresh the account through the sign-in handler.
    /// </summary>
    public void PaymentSuccessResponse()
    {
      if (!string.IsNullOrEmpty(_paymentViewModel.PaymentUrl))
      {
        _mainActivity.ReplaceToMakePayment(GetString(Resource.String.payment_making_title), _paymentViewModel.PaymentUrl);
      }
      if (!string.IsNullOrEmpty(_paymentViewModel.TransactionID))
      {
        PaymentSuccessfullDialoge();
        ResetSelection();
      }
      CallLogin();
    }

    private void PaymentSuccessfullDialoge()
    {
      LogEvent.PayFormSubmitSuccess();
      LogEvent.CE_PayFormSubmitSuccess();
      // Logs the Amount string from the model built on the most recent Pay Now click.
      LogEvent.EcommercePurchase(_paymentModel.Amount, _paymentViewModel.TransactionID);

      Bundle arguments = new Bundle();
      arguments.PutString(Constants.ARG_MESSAGE, AppConstant.PAYMENT_WAS_SUCCESSFULLY);
      DialogFragmentAttention newFragment = DialogFragmentAttention.NewInstance(arguments);
      newFragment.Show(ChildFragmentManager, "");
    }

    void ButtonPaymentNow_Click(object sender, EventArgs e)
    {
      try
      {
        AppManager.getInstance().hideKeyBoard(Activity);

        LogEvent.CE_PayNowClick();
        LogEvent.CE_PayFormSubmit();
        LogEvent.PayFormSubmitClick();
        // The progress dialog is shown only when a request is actually sent. The view model's
        // event dismisses it, and so does the catch below if building or sending the model throws.
        if (_account != null)
        {
          _progress.Show();
          _paymentModel = new PaymentModel();
          // The amount is set before the payment type because CheckPayWithDifferentCard may
          // overwrite OneTimeExistingPay. For example, Other Amount sets it to true, and then a
          // different card with Enroll checked sets it back to false.
          SetPaymentAmount(_paymentModel);
          SetPaymentType(_paymentModel);
          _paymentViewModel.PaymentServiceCall(_paymentModel, _account);
        }
      }
      catch (System.Exception ex)
      {
        _progress.Dismiss();
        Console.WriteLine(ex.Message);
      }
    }
    private void SetPaymentAmount(PaymentModel paymentModel)
    {
      try
      {
        if (_control.RadioButtonPayInFull.Checked)
        {
          paymentModel.PayInFull = true;
          paymentModel.PayDueAmount = false;
          paymentModel.PayOtherAmount = false;
          paymentModel.Amount = _account.TotalDue.ToString();
          paymentModel.OneTimeExistingPay = false;
        }
        else if (_control.RadioButtonPayPastDue.Checked)
        {
          paymentModel.PayInFull = false;
          paymentModel.PayDueAmount = true;
          paymentModel.PayOtherAmount = false;
          paymentModel.Amount = _account.AccountBalance.ToString();
          paymentModel.OneTimeExistingPay = false;
        }
        else if (_control.RadioButtonPayOtherAmount.Checked)
        {
          paymentModel.PayInFull = false;
          paymentModel.PayDueAmount = false;
          paymentModel.PayOtherAmount = true;
          // The amount is sent as typed, with only surrounding whitespace trimmed; this class
          // performs no numeric check.
          paymentModel.Amount = _control.EdittextPayAmount.Text.Trim();
          paymentModel.OneTimeExistingPay = true;
        }
        else
        {
          // With no amount radio checked, all three flags are false and Amount keeps the model's
          // default.
          paymentModel.PayInFull = false;
          paymentModel.PayDueAmount = false;
          paymentModel.PayOtherAmount = false;
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    private void SetPaymentType(PaymentModel paymentModel)
    {
      try
      {
        // If both card radios were checked, the different-card choice wins because it runs second
        // and clears ExistingCard. If neither is checked, both flags end up false.
        CheckExistCard(paymentModel);
        CheckPayWithDifferentCard(paymentModel);
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    private void CheckExistCard(PaymentModel paymentModel)
    {
      if (_control.RadioButtonExistCard.Checked)
      {
        paymentModel.ExistingCard = true;
        paymentModel.PaymentWithDifferentCard = false;
        // AutoPayCard is set only on this path; other paths leave the model's default value.
        paymentModel.AutoPayCard = true;
        return;
      }
      paymentModel.ExistingCard = false;
    }

    private void CheckPayWithDifferentCard(PaymentModel paymentModel)
    {
      if (_control.RadioButtonPayWithDifferentCard.Checked)
      {
        paymentModel.ExistingCard = false;
        paymentModel.PaymentWithDifferentCard = true;
        // The Enroll and OTP radios are exclusive. When neither is checked, both flags are
        // cleared, which overrides the OneTimeExistingPay that Other Amount set.
        if (_control.RadioButtonEnrollInPay.Checked)
        {
          paymentModel.EnrollAutoPay = true;
          paymentModel.OneTimeExistingPay = false;
        }
        else if (_control.RadioButtonOtp.Checked)
        {
          paymentModel.EnrollAutoPay = false;
          paymentModel.OneTimeExistingPay = true;
        }
        else
        {
          paymentModel.EnrollAutoPay = false;
          paymentModel.OneTimeExistingPay = false;
        }
        return;
      }
      paymentModel.PaymentWithDifferentCard = false;
    }

    void TextViewUpdatePaymentInfo_Click(object sender, EventArgs e)
    {
      LogEvent.CE_CardOptionClick("Change Card");
      LogEvent.PayCardOptionChangeCardClick();
      ShowChangeCardAlert();
    }

    void ViewModelUpdatePayment_OpeartaionEvent(object sender, OperationEventArgs e)
    {
      string message = string.Empty;
      try
      {
        _progress.Dismiss();
        if (e.Result == (int)ServiceResult.Failed)
        {
          message = e.Message;
        }
        else if (e.Result == (int)ServiceResult.Success)
        {
          // A success without a URL changes nothing visible beyond dismissing progress.
          if (!string.IsNullOrEmpty(_updatePaymentViewModel.UpdatePaymentUrl))
            _mainActivity.ReplaceToUpdatePaymentInfo(GetString(Resource.String.payment_making_title),
              _updatePaymentViewModel.UpdatePaymentUrl);
        }

        if (!string.IsNullOrEmpty(message))
        {
          ShowPopUpDialog(message);
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    private void ShowWarningMessage()
    {
      _control.LinearLayoutMessageAutoPay.Visibility = ViewStates.Visible;
      // The next due date from the view model is inserted into the warning string resource.
      _control.TextViewWarningNextPaymentDate.Text = Resources.GetString(Resource.String.warning_auto_payment, _paymentViewModel.GetPaymentDueDate());
    }

    void SetUserPropertyAutoPayEnroll()
    {
      try
      {
        // Reports auto-pay enrollment from the warning's visibility, which SetupUI has just
        // decided; any exception reports "false".
        if (_control.LinearLayoutMessageAutoPay.Visibility == ViewStates.Visible)
        {
          LogEvent.SetUserProperty(AnalyticsConst.UserProperty.AutoPayEnroll, "true");
        }
        else
        {
          LogEvent.SetUserProperty(AnalyticsConst.UserProperty.AutoPayEnroll, "false");
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
        LogEvent.SetUserProperty(AnalyticsConst.UserProperty.AutoPayEnroll, "false");
      }
    }

    private void ShowWarningMessagePaymentDisable()
    {
      // Uses the same message area as the past-due notice and swaps to the second cycle label.
      _control.TextViewErrorMessage.Text = AppConstant.MSG_DISABLE_PAYMENT;
      _control.LinearLayoutMessagePastDue.Visibility = ViewStates.Visible;
      _control.TextViewPaymentCycle.Visibility = ViewStates.Gone;
      _control.TextViewPaymentCycle2.Visibility = ViewStates.Visible;
    }
    private void LinearLayoutEnrollInPay_Click(object sender, EventArgs e)
    {
      try
      {
        LogEvent.CE_CardOptionClick("Auto Pay");
        LogEvent.PayCardOptionAutoPayClick();
        // Enroll and OTP sit in separate layouts, so their exclusivity is maintained by hand here
        // and in LinearLayoutOtp_Click.
        _control.RadioButtonOtp.Checked = false;
        _control.RadioButtonEnrollInPay.Checked = true;
        AppManager.getInstance().hideKeyBoard(Activity);
      }
      catch (System.Exception ex)
      {
        LogWrapper.Info(ex.Message);
      }
    }

    private void LinearLayoutOtp_Click(object sender, EventArgs e)
    {
      try
      {
        LogEvent.CE_CardOptionClick("One Time Pay");
        LogEvent.PayCardOptionOneTimePayClick();
        _control.RadioButtonOtp.Checked = true;
        _control.RadioButtonEnrollInPay.Checked = false;
        AppManager.getInstance().hideKeyBoard(Activity);
      }
      catch (System.Exception ex)
      {
        LogWrapper.Info(ex.Message);
      }
    }

    private void LinearlayoutPayWithExistCard_Click(object sender, EventArgs e)
    {
      try
      {
        LogEvent.CE_CardOptionClick("Existing");
        LogEvent.PayCardOptionExistingClick();
        // Choosing the existing card hides and clears the different-card sub-options, so an
        // earlier Enroll or OTP choice cannot reach the model.
        _control.LinearlayoutPayDifferOption.Visibility = ViewStates.Gone;
        _control.LinearlayoutPaywithdifercard.Selected = false;
        _control.RadioButtonPayWithDifferentCard.Checked = false;
        _control.RadioButtonOtp.Checked = false;
        _control.RadioButtonEnrollInPay.Checked = false;

        AppManager.getInstance().hideKeyBoard(Activity);
        _control.LinearlayoutPayWithExistCard.Selected = true;
        _control.RadioButtonExistCard.Checked = true;
      }
      catch (System.Exception ex)
      {
        LogWrapper.Info(ex.Message);
      }
    }

    private void LinearLayoutPaywithCard_Click(object sender, EventArgs e)
    {
      try
      {
        // Unlike the existing-card handler, this does not reset Enroll or OTP, so a previous
        // sub-choice survives.
        AppManager.getInstance().hideKeyBoard(Activity);
        _control.LinearlayoutPayDifferOption.Visibility = ViewStates.Visible;
        _control.LinearlayoutPaywithdifercard.Selected = true;
        _control.RadioButtonPayWithDifferentCard.Checked = true;
        _control.LinearlayoutPayWithExistCard.Selected = false;
        _control.RadioButtonExistCard.Checked = false;
      }
      catch (System.Exception ex)
      {
        LogWrapper.Info(ex.Message);
      }
    }

    /// <summary>
    /// Called after a successful transaction. It clears every amount and card choice, empties the
    /// amount field and disables it until Other Amount is chosen again.
    /// </summary>
    void ResetSelection()
    {
      try
      {
        _control.LinearlayoutPayinFull.Selected = false;
        _control.RadioButtonPayInFull.Checked = false;
        _control.LinearlayoutPayPastdue.Selected = false;
        _control.RadioButtonPayPastDue.Checked = false;
        _control.LinearlayoutPayOtherAmount.Selected = false;
        _control.RadioButtonPayOtherAmount.Checked = false;
        _control.EdittextPayAmount.Text = string.Empty;
        _control.EdittextPayAmount.Enabled = false;
        _control.LinearlayoutPayWithExistCard.Selected = false;
        _control.RadioButtonExistCard.Checked = false;
        _control.LinearlayoutPaywithdifercard.Selected = false;
        _control.RadioButtonPayWithDifferentCard.Checked = false;
        _control.LinearlayoutEnrollInAuto.Selected = false;
        _control.RadioButtonEnrollInPay.Checked = false;
        _control.LinearlayoutOtp.Selected = false;
        _control.RadioButtonOtp.Checked = false;
      }
      catch (System.Exception ex)
      {
        LogWrapper.Info(ex.Message);
      }
    }

    private void LinearLayoutPayOtherAmount_Click(object sender, EventArgs e)
    {
      LogEvent.CE_AmountOptionClick("Other Amount");
      LogEvent.PayAmountCustomClick();
      RadioButtonClickChanges(RadioPayOtherAmount);
    }

    private void LinearLayoutPayPastDue_Click(object sender, EventArgs e)
    {
      LogEvent.CE_AmountOptionClick("Past Due");
      LogEvent.PayAmountPastDueClick();
      RadioButtonClickChanges(RadioPayPastDue);
    }

    private void LinearLayoutPayInFull_Click(object sender, EventArgs e)
    {
      LogEvent.CE_AmountOptionClick("Balance Due");
      LogEvent.PayAmountBalanceDueClick();
      RadioButtonClickChanges(RadioPayInFull);
    }

    /// <summary>
    /// Keeps the three amount choices mutually exclusive. Pay In Full and Past Due clear and
    /// disable the amount field and hide the keyboard. Other Amount enables the field, focuses it
    /// and shows the keyboard. A value outside 1–3 changes nothing.
    /// </summary>
    private void RadioButtonClickChanges(int radiotypes)
    {
      try
      {
        if (radiotypes == RadioPayInFull)
        {
          _control.LinearlayoutPayinFull.Selected = true;
          _control.RadioButtonPayInFull.Checked = true;
          _control.LinearlayoutPayPastdue.Selected = false;
          _control.RadioButtonPayPastDue.Checked = false;
          _control.LinearlayoutPayOtherAmount.Selected = false;
          _control.EdittextPayAmount.Text = string.Empty;
          _control.EdittextPayAmount.Enabled = false;
          AppManager.getInstance().hideKeyBoard(Activity);
          _control.RadioButtonPayOtherAmount.Checked = false;
        }
        else if (radiotypes == RadioPayPastDue)
        {
          _control.LinearlayoutPayinFull.Selected = false;
          _control.RadioButtonPayInFull.Checked = false;
          _control.LinearlayoutPayOtherAmount.Selected = false;
          _control.EdittextPayAmount.Text = string.Empty;
          _control.EdittextPayAmount.Enabled = false;
          _control.LinearlayoutPayPastdue.Selected = true;
          _control.RadioButtonPayPastDue.Checked = true;
          AppManager.getInstance().hideKeyBoard(Activity);
          _control.RadioButtonPayOtherAmount.Checked = false;
        }
        else if (radiotypes == RadioPayOtherAmount)
        {
          _control.LinearlayoutPayPastdue.Selected = false;
          _control.RadioButtonPayPastDue.Checked = false;
          _control.LinearlayoutPayinFull.Selected = false;
          _control.LinearlayoutPayOtherAmount.Selected = true;
          _control.RadioButtonPayOtherAmount.Checked = true;
          // Existing text in the field is not cleared when Other Amount is chosen again.
          _control.EdittextPayAmount.Enabled = true;

          _control.EdittextPayAmount.RequestFocus();
          AppManager.getInstance().showKeyBoard(Activity);
          _control.RadioButtonPayPastDue.Checked = false;
          _control.RadioButtonPayInFull.Checked = false;
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    /// <summary>
    /// Returning true consumes the key. Once the text contains a dot, key code 158 is consumed and
    /// every other key passes. For example, "12.5" followed by key 158 is swallowed, while "12"
    /// lets it through. Without a dot, Del and all other keys return false.
    /// </summary>
    public bool OnKey(View v, Keycode keyCode, KeyEvent e)
    {
      try
      {
        if (_control.EdittextPayAmount.Text.Trim().Contains("."))
        {
          if ((int)(e.KeyCode) == 158)
          {
            return true;
          }
          return false;
        }
        if (e.KeyCode == Keycode.Del)
        {
          return false;
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }

      return false;
    }

    void ViewModelSignIn_opeartaionEvent(object sender, OperationEventArgs e)
    {
      string message = string.Empty;
      try
      {
        _progress.Dismiss();
        // A failure with an empty message falls into the SignIn branch. Because the result is not
        // Success, it copies the empty message, and no dialog appears.
        if (!string.IsNullOrEmpty(e.Message) && e.Result == (int)ServiceResult.Failed)
        {
          message = e.Message;
        }
        else if (e.Opeartaion == (int)ServiceAction.SignIn)
        {
          if (e.Opeartaion == (int)ServiceAction.SignIn && e.Result == (int)ServiceResult.Success)
          {
            // On success with DATA present, the screen repopulates only if the email is validated;
            // otherwise nothing happens. When DATA is null, the ApiResponse message is shown
            // instead.
            if (_signInViewModel.SignInAPIResponse.DATA != null)
            {
              if (_signInViewModel.SignInAPIResponse.DATA.AuthenticateUserResponse.IsEmailValidated)
              {
                PopulateData();
              }
            }
            else if (_signInViewModel.SignInAPIResponse.ApiResponse != null)
            {
              message = _signInViewModel.SignInAPIResponse.ApiResponse.Message;
            }
          }
          else
          {

            message = e.Message;
          }
        }

        if (!string.IsNullOrEmpty(message))
        {
          ShowPopUpDialog(message);
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    private void CallLogin()
    {
      try
      {
        // Missing preference keys default to "". The stored password is passed through
        // PasswordCipher.Decrypt before it goes into the login model.
        LoginModel loginModel = new LoginModel()
        {
          UserName = _preferences.GetString(Constants.PrefEmail, ""),
          Password = PasswordCipher.Decrypt(_preferences.GetString(Constants.PrefPassword, "")),
          DeviceID = _preferences.GetString(Constants.PrefDeviceID, "")
        };

        _signInViewModel.SingInServiceCall(loginModel);
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    private void SetCreditAmountInMessage()
    {
      try
      {
        _control.LinearLayoutMessageCreditBalance.Visibility = ViewStates.Visible;
        _control.TextViewSelectPaymentAmount1.Visibility = ViewStates.Visible;
        _control.TextViewSelectPaymentAmount2.Visibility = ViewStates.Gone;
        _control.TextViewPaymentCycle2.Visibility = ViewStates.Gone;

        // The whole part is converted to int and made absolute, so a credit shows as positive. For
        // example, if Item1 is "-12", the text becomes "12", while the cent part is used as
        // returned.
        var amount = SplitAmount.GetSplitedAmount(_account.TotalDue);
        _control.TextViewCreditAmount.Text = System.Math.Abs(Convert.ToInt32(amount.Item1)).ToString();
        _control.TextViewCreditAmountCent.Text = amount.Item2;
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }
    private void SetPayinFullAmount()
    {
      try
      {
        if (_account != null)
        {
          var paymentInfullAmount = SplitAmount.GetSplitedAmount(_account.TotalDue);
          // A total of zero or less shows 0.00 here; credits appear only through
          // SetCreditAmountInMessage.
          if (_account.TotalDue > 0)
          {
            _control.TextViewPayInFullAmount.Text = paymentInfullAmount.Item1;
            _control.TextViewPayInFullCent.Text = paymentInfullAmount.Item2;
          }
          else
          {
            _control.TextViewPayInFullAmount.Text = "0";
            _control.TextViewPayInFullCent.Text = "00";
          }
        }
        else
        {
          _control.TextViewPayInFullAmount.Text = "0";
          _control.TextViewPayInFullCent.Text = "00";
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    private void SetPastDueAmount()
    {
      try
      {
        // No null check on _account here; the only caller, PopulateData, checks it first.
        var pastDueAmount = SplitAmount.GetSplitedAmount(_account.AccountBalance);
        if (_account.AccountBalance > 0)
        {
          _control.TextViewPayPastDueAmount.Text = pastDueAmount.Item1;
          _control.TextViewPayPastDueCent.Text = pastDueAmount.Item2;
        }
        else
        {
          _control.TextViewPayPastDueAmount.Text = "0";
          _control.TextViewPayPastDueCent.Text = "00";
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    private void ShowPopUpDialog(string mesaage)
    {
      try
      {
        Bundle arguments = new Bundle();
        // The message goes to the clear-action dialog through its arguments Bundle and is shown as
        // a child fragment with an empty tag.
        arguments.PutString(Constants.ARG_CLEAR_ACTION_MESSAGE, mesaage);
        DialogFragmentClearAction newFragment = DialogFragmentClearAction.NewInstance(arguments);
        newFragment.Show(ChildFragmentManager, "");
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.StackTrace);
      }
    }

    void ShowChangeCardAlert()
    {
      try
      {
        LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.PayMakePayment,"Update Payment Info");
        if (_alertDialog == null)
        {
          _alertDialog = new Android.Support.V7.App.AlertDialog.Builder(Activity);
        }

        _alertDialog.SetMessage(AppConstant.MESSAGE_CHANGE_CARD_ALERT);
        _alertDialog.SetCancelable(false);
        // Ok starts the update-payment validation with a new empty model. The result arrives in
        // ViewModelUpdatePayment_OpeartaionEvent, which opens the returned URL. Cancel only closes
        // the alert.
        _alertDialog.SetPositiveButton("Ok", (senderAlert, args) =>
        {
          _updatePaymentModel = new UpdatePaymentModel();
          _updatePaymentViewModel.UpdatePaymentValidationServiceCall(_updatePaymentModel);
        });

        _alertDialog.SetNegativeButton("Cancel", (senderAlert, args) =>
        {
          //do nothing
        });

        // Show is posted to the UI thread through the activity.
        Activity.RunOnUiThread(() =>
        {
          _alertDialog.Show();

        });
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.StackTrace);
      }
    }

    void ShouldShowChangeCardOnFile()
    {
      try
      {
        // An auto-pay card with known last four digits shows the existing-card row and the update
        // link. Otherwise the different-card row is auto-selected through PerformClick, which runs
        // LinearLayoutPaywithCard_Click, and both existing-card views are hidden.
        if (!string.IsNullOrEmpty(_account.PaymentType) && _account.PaymentType.Equals("Auto-Credit Card",
          StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(_account.CreditCardLastFour))
        {
          SetCardExpiryMessage();
          _control.TextViewPayWithCard.Text = GetString(Resource.String.pay_with_card);
          _control.LinearLayoutUpdatePayment.Visibility = ViewStates.Visible;
          _control.LinearlayoutPayWithExistCard.Visibility = ViewStates.Visible;
        }
        else
        {
          _control.TextViewPayWithCard.Text = GetString(Resource.String.pay_with_different_card);
          _control.LinearlayoutPaywithdifercard.PerformClick();
          _control.LinearLayoutUpdatePayment.Visibility = ViewStates.Gone;
          _control.LinearlayoutPayWithExistCard.Visibility = ViewStates.Gone;
        }
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    private void SetCardExpiryMessage()
    {
      try
      {
        // The view model's message decides the row state: empty hides the label, a message
        // containing "expired" in any case turns it orange and disables the existing-card row, and
        // any other message is shown in grey.
        var cardExpirymesg = _paymentViewModel.SetCardExpiryMessage();

        if (string.IsNullOrEmpty(cardExpirymesg))
        {
          _control.TextViewCardExpiry.Text = string.Empty;
          _control.TextViewCardExpiry.Visibility = ViewStates.Gone;
          _control.LinearlayoutPayWithExistCard.Enabled = true;
          _control.LinearlayoutPayWithExistCard.Selected = false;
        }
        else if (cardExpirymesg.Contains("expired", StringComparison.InvariantCultureIgnoreCase))
        {
          _control.TextViewCardExpiry.Text = cardExpirymesg;
          _control.TextViewCardExpiry.Visibility = ViewStates.Visible;
          _control.TextViewCardExpiry.SetTextColor(Android.Graphics.Color.ParseColor(GetString(Resource.Color.orange_error)));
          // This branch leaves Selected unchanged, unlike the other two branches, which clear it.
          _control.LinearlayoutPayWithExistCard.Enabled = false;
        }
        else
        {
          _control.TextViewCardExpiry.Text = cardExpirymesg;
          _control.TextViewCardExpiry.Visibility = ViewStates.Visible;
          _control.TextViewCardExpiry.SetTextColor(Android.Graphics.Color.ParseColor(GetString(Resource.Color.dark_grey_two)));
          _control.LinearlayoutPayWithExistCard.Enabled = true;
          _control.LinearlayoutPayWithExistCard.Selected = false;
        }

      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }
  }
}

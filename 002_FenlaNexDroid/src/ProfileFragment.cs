/*
 * Runs the profile screen: it loads the customer's profile through a view model and then shows the
 * home address, the important DUI contacts, the lease list and a change-password section, each of
 * which expands and collapses. OnViewCreated sets things up in a fixed order: view models and
 * preferences, then the control holder, then the click and view-model event handlers, then the
 * profile request, the vehicle label and the phone-field watchers. Each save (address, contacts,
 * password) shows a wait indicator and sends a request through a view model. The matching
 * OperationEvent handler dismisses the indicator, treats Result 1 as an error and Result 0 as
 * success, and on success copies the edited values back into the view model's cached
 * ProfileAPIResponse. Later rebinds, such as on cancel or collapse, redraw from that cache, so
 * unsaved edits are dropped. The four phone fields share one formatter pattern, and each keeps its
 * own backspace, cursor and re-entrancy state in fields.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using System;
using Android.Content;
using Android.Preferences;
using Android.Support.V4.Content;
using Android.Views.Animations;
using System.Text;
using System.Collections.Generic;
using Android.Text;
using System.Text.RegularExpressions;
using Android.Support.V7.Widget;
using Android.Graphics.Drawables;
using Android.Support.V7.App;

namespace FenlaNex.Droid
{
	/// <summary>
	/// Also listens for the per-row view button of ViewLeaseAdapter; OnViewButtonClick gets the
	/// tapped row's position.
	/// </summary>
	public class ProfileFragment : Android.Support.V4.App.Fragment, ViewLeaseAdapter.IOnViewButtonClickListener
	{
		/// <summary>
		/// Root view inflated in OnCreateView; ProfileControl is built from it, so it must be set
		/// before UIrefrence runs.
		/// </summary>
		View view;
		/// <summary>
		/// Holds every widget reference used here; it is valid only after SetReference has run in
		/// UIrefrence.
		/// </summary>
		ProfileControl _control;
		Progress _waitIndicator;
		AlertDialog.Builder _alertDialog;
		ViewModelProfile _viewModelProfile;
		ViewModelUpdateProfileAddress _viewModelUpdateProfileAddress;
		ChangePasswordViewModel _viewModelChangePassword;
		ISharedPreferences _preferences;
		/// <summary>
		/// Customer ID read from default shared preferences, or 0 when none is stored; used to pick
		/// the current vehicle in the vehicle picker.
		/// </summary>
		int _customerId;
		/// <summary>
		/// Account taken from the view model right after GetDashboardData in InitializationClass;
		/// CheckVehicleCount and DisplayCustomerID read it.
		/// </summary>
		Account _account;
		ActivityMain _mainActivity;
		ViewLeaseAdapter _viewLeaseAdapter;
		/// <summary>
		/// Same list that is handed to the lease adapter, so a row position from OnViewButtonClick
		/// indexes into it directly.
		/// </summary>
		List<CustomerLease> _customerLeaseslist;


		/// <summary>
		/// Per-field phone formatter state: set in BeforeTextChanged when the edit removes
		/// characters, and checked in AfterTextChanged to skip formatting while deleting.
		/// </summary>
		bool _attorneyBackspacingFlag = false;
		/// <summary>
		/// Re-entrancy guard: true between the formatter's own Text write and the nested
		/// AfterTextChanged that this write triggers.
		/// </summary>
		bool _attorneyEditedFlag = false;
		/// <summary>
		/// Number of characters between the cursor and the end of the text before the edit; used to
		/// put the cursor back at the same distance from the end after reformatting.
		/// </summary>
		int _attorneyCursorComplement;

		bool _sr22BackspacingFlag = false;
		bool _sr22EditedFlag = false;
		int _sr22CursorComplement;

		bool _duiCenterBackspacingFlag = false;
		bool _duiCenterEditedFlag = false;
		int _duiCenterCursorComplement;

		bool _otherBackspacingFlag = false;
		bool _otherEditedFlag = false;
		int _otherCursorComplement;

		/// <summary>
		/// Kept from the last DUI bind, because the contact update sends an empty renewal date and
		/// UpdateViewModelDui writes this saved value back into the cache.
		/// </summary>
		string _policyRenewalDate;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Sets the analytics screen on every resume, not only on first creation, so returning to
		/// the tab is counted too.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			LogEvent.SetCurrentScreen((AppCompatActivity)this.Activity, AnalyticsConst.ScreenName.Profile, null);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment manager adds the returned view to the
			// container itself.
			view = inflater.Inflate(Resource.Layout.fragment_profile, container, false);
			return view;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			// The order matters: _control must exist before handlers are attached, and the
			// view-model events must be subscribed before ProfileServiceCall so that its
			// completion is not raised with no listener attached.
			base.OnViewCreated(view, savedInstanceState);
			InitializationClass();
			UIrefrence();
			UIClicKEvent();
			ProfileServiceCall();
			CheckVehicleCount();
			PhoneTextWatcher();
		}

		void UIrefrence()
		{
			LogEvent.SetContext(this.Activity);
			// The same cast is also done in InitializationClass, which runs first; either
			// assignment leaves the field pointing at the hosting ActivityMain.
			_mainActivity = (ActivityMain)Activity;
			_control = new ProfileControl(view);
			_control.SetReference();
		}

		void InitializationClass()
		{
			_preferences = PreferenceManager.GetDefaultSharedPreferences(Activity);
			_customerId = _preferences.GetInt(Constants.PrefCustomerID, 0);
			_waitIndicator = new Progress(Activity);
			_mainActivity = (ActivityMain)Activity;
			_viewModelProfile = new ViewModelProfile();
			// GetDashboardData fills the view model before Account is read on the next line;
			// calling them in the other order would leave _account with whatever Account held
			// before the load.
			_viewModelProfile.GetDashboardData();
			_account = _viewModelProfile.Account;
			_viewModelUpdateProfileAddress = new ViewModelUpdateProfileAddress();
			_viewModelChangePassword = new ChangePasswordViewModel();
		}

		void UIClicKEvent()
		{
			ImageViewClickEvent();
			LinerAndRealativeLayoutClickEvent();
			ButtonClickEvent();

			// These subscriptions route every view-model completion back to the handlers below;
			// the wait indicator shown by each request is dismissed only in these handlers.
			_viewModelProfile.OpeartaionEvent += ViewModelProfile_OperationEvent;
			_viewModelUpdateProfileAddress.OpeartaionEvent += ViewModelUpdateProfileAddress_OperationEvent;
			_viewModelProfile.UpdateDUIOpeartaionEvent += ViewModelProfile_UpdateDUIOpeartaionEvent;
			_viewModelChangePassword.OpeartaionEvent += ViewModelChangePassword_OpeartaionEvent;
		}

		void ImageViewClickEvent()
		{
			_control.ImageViewEditAddress.Click += ImageViewEditAddress_Click;
			_control.ImageViewEditDUIContact.Click += ImageViewEditDUIContact_Click;
		}

		void ButtonClickEvent()
		{
			_control.ButtonAddressCancel.Click += ButtonCancelAddress_Click;
			_control.ButtonAddressSave.Click += ButtonSaveAddress_Click;
			_control.ButtonDuiSave.Click += ButtonDuiSave_Click;
			_control.ButtonDuiCancle.Click += ButtonDuiCancle_Click;
			_control.ButtonChangepasswordCancle.Click += ButtonChangePasswordCancle_Click;
			_control.ButtonChangepasswordSave.Click += ButtonChangepasswordSave_Click;
		}

		void LinerAndRealativeLayoutClickEvent()
		{
			_control.LinearLayoutViewLease.Click += LinearLayoutViewLease_Click;
			_control.LinearLayoutImportantDUI.Click += LinearLayoutImportantDUIContacts_Click;
			_control.LinearLayoutVehicle.Click += LinearLayoutVehicle_Click;
			_control.LinearLayoutChangePassword.Click += LinearLayoutChangePassword_Click;
		}

		/// <summary>
		/// Attorney, SR22, assessment center and other phone fields each get a before/after pair;
		/// the state field gets only an after-handler that upper-cases it.
		/// </summary>
		void PhoneTextWatcher()
		{
			_control.EdittextAttorneyPhoneNumber.AfterTextChanged += EditTextAttorneyPhoneNumber_AfterTextChanged;
			_control.EdittextAttorneyPhoneNumber.BeforeTextChanged += EditTextAttorneyPhoneNumber_BeforeTextChanged;
			_control.EdittextSR22InsuranceCompanyPhoneNumber.AfterTextChanged += EditTextSR22InsuranceCompanyPhoneNumber_AfterTextChanged;
			_control.EdittextSR22InsuranceCompanyPhoneNumber.BeforeTextChanged += EditTextSR22InsuranceCompanyPhoneNumber_BeforeTextChanged;
			_control.EdittextDUIAssessmentCenterPhoneNumber.AfterTextChanged += EditTextDUIAssessmentCenterPhoneNumber_AfterTextChanged;
			_control.EdittextDUIAssessmentCenterPhoneNumber.BeforeTextChanged += EditTextDUIAssessmentCenterPhoneNumber_BeforeTextChanged;
			_control.EdittextOtherPhoneNumber.AfterTextChanged += EditTextOtherPhoneNumber_AfterTextChanged;
			_control.EdittextOtherPhoneNumber.BeforeTextChanged += EditTextOtherPhoneNumber_BeforeTextChanged;
            _control.EditTextEditState.AfterTextChanged += EditTextEditState_AfterTextChanged;
		}

        /// <summary>
        /// Removes a trailing space, then forces the state field to upper case. Writing Text raises
        /// this handler again, but the text is then already upper case, so the second pass changes
        /// nothing and there is no loop. Example: typing "ca" becomes "CA", with the cursor moved
        /// to the end.
        /// </summary>
        void EditTextEditState_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Compared against the last typed character, so only a trailing space is deleted.
            char lastChar = ' ';

            string str = e.Editable.ToString();

            if (!string.IsNullOrEmpty(str))
            {
                char lastChars = e.Editable.CharAt(e.Editable.Length() - 1);

                if (lastChar == lastChars)
                {
                    e.Editable.Delete(e.Editable.Length() - 1, e.Editable.Length());
                    str = e.Editable.ToString();
                }
            }

            // Trim also runs on the rewritten text, so leading or trailing spaces left after the
            // delete are dropped only when an upper-casing happens.
            if (!str.Equals(str.ToUpper()))
            {
                str = str.ToUpper();
                _control.EditTextEditState.Text = str.Trim();
                _control.EditTextEditState.SetSelection(_control.EditTextEditState.Length());
            }
        }

		/// <summary>
		/// Formats the field as a US-style phone number from its digits alone: 6 or more digits
		/// give "(123) 456-7890", and 3 to 5 digits give "(123) 45". With fewer than 3 digits, or
		/// while backspacing, the text is left as typed.
		/// </summary>
		void EditTextAttorneyPhoneNumber_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			string phone = e.Editable.ToString();
			Regex regex = new Regex("[^\\d]");
			// Any non-digit, including the "(", ")", space and "-" added earlier, is stripped, so
			// the formatter always rebuilds from raw digits. Example: "(123) 4567" gives
			// "1234567".
			string cleanString = regex.Replace(phone, "");

			// Setting Text from this handler raises AfterTextChanged again. _attorneyEditedFlag is set
			// before that write, so the nested call only clears the flag and doesn't format a
			// second time. If the flag is removed or set after the write, the handler recurses.
			if (!_attorneyEditedFlag)
			{
				// The 6-digit branch must come first. Example: "1234567" gives "(123) 456-7", and
				// exactly 6 digits "123456" gives "(123) 456-" with an empty tail.
				if (cleanString.Length >= 6 && !_attorneyBackspacingFlag)
				{
					_attorneyEditedFlag = true;
					string formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3, 3)
						+ "-" + cleanString.Substring(6);
					_control.EdittextAttorneyPhoneNumber.Text = formattedFlatString;
					// Cursor restore. Example: with "(123) 456-78" (12 characters), the cursor at
					// the end and a typed 9, the complement is 12 − 12 = 0, so the cursor goes to
					// the end of "(123) 456-789".
					_control.EdittextAttorneyPhoneNumber.SetSelection(_control.EdittextAttorneyPhoneNumber.Text.Length - _attorneyCursorComplement);
				}
				else if (cleanString.Length >= 3 && !_attorneyBackspacingFlag)
				{
					_attorneyEditedFlag = true;
					string formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3);
					_control.EdittextAttorneyPhoneNumber.Text = formattedFlatString;
					_control.EdittextAttorneyPhoneNumber.SetSelection(_control.EdittextAttorneyPhoneNumber.Text.Length - _attorneyCursorComplement);
				}
			}
			else
			{
				_attorneyEditedFlag = false;
			}
		}

		/// <summary>
		/// Runs before each edit. e.Text is the old content and SelectionStart is the old cursor,
		/// so their difference is the complement used after formatting.
		/// </summary>
		void EditTextAttorneyPhoneNumber_BeforeTextChanged(object sender, TextChangedEventArgs e)
		{
			_attorneyCursorComplement = e.Text.ToString().Length - _control.EdittextAttorneyPhoneNumber.SelectionStart;
			// More characters removed than inserted counts as a deletion. The flag then stops
			// AfterTextChanged from reinserting the brackets and dash that the user is deleting.
			if (e.BeforeCount > e.AfterCount)
				_attorneyBackspacingFlag = true;
			else
				_attorneyBackspacingFlag = false;
		}

		/// <summary>
		/// Same formatter as the attorney field. It has its own flag set (_sr22…) so that re-entrancy
		/// and backspace state on one field never suppress formatting on another.
		/// </summary>
		void EditTextSR22InsuranceCompanyPhoneNumber_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			string phone = e.Editable.ToString();
			Regex regex = new Regex("[^\\d]");
			string cleanString = regex.Replace(phone, "");

			// The guard against re-entrant formatting works the same way as _attorneyEditedFlag in the
			// attorney handler.
			if (!_sr22EditedFlag)
			{
				// Both branches need the backspace flag to be clear, so a deletion never causes a
				// reformat on this field.
				if (cleanString.Length >= 6 && !_sr22BackspacingFlag)
				{
					_sr22EditedFlag = true;
					string formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3, 3)
						+ "-" + cleanString.Substring(6);
					_control.EdittextSR22InsuranceCompanyPhoneNumber.Text = formattedFlatString;
					_control.EdittextSR22InsuranceCompanyPhoneNumber.SetSelection(_control.EdittextSR22InsuranceCompanyPhoneNumber.Text.Length - _sr22CursorComplement);
				}
				else if (cleanString.Length >= 3 && !_sr22BackspacingFlag)
				{
					_sr22EditedFlag = true;
					string formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3);
					_control.EdittextSR22InsuranceCompanyPhoneNumber.Text = formattedFlatString;
					_control.EdittextSR22InsuranceCompanyPhoneNumber.SetSelection(_control.EdittextSR22InsuranceCompanyPhoneNumber.Text.Length - _sr22CursorComplement);
				}
			}
			else
			{
				_sr22EditedFlag = false;
			}
		}

		void EditTextSR22InsuranceCompanyPhoneNumber_BeforeTextChanged(object sender, TextChangedEventArgs e)
		{
			_sr22CursorComplement = e.Text.ToString().Length - _control.EdittextSR22InsuranceCompanyPhoneNumber.SelectionStart;
			if (e.BeforeCount > e.AfterCount)
				_sr22BackspacingFlag = true;
			else
				_sr22BackspacingFlag = false;
		}

		/// <summary>
		/// Same formatter as the attorney field, with its own state (_duiCenter…).
		/// </summary>
		void EditTextDUIAssessmentCenterPhoneNumber_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			string phone = e.Editable.ToString();
			Regex regex = new Regex("[^\\d]");
			string cleanString = regex.Replace(phone, "");

			// The guard against re-entrant formatting works the same way as _attorneyEditedFlag in
			// the attorney handler.
			if (!_duiCenterEditedFlag)
			{
				if (cleanString.Length >= 6 && !_duiCenterBackspacingFlag)
				{
					_duiCenterEditedFlag = true;
					string formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3, 3)
						+ "-" + cleanString.Substring(6);
					_control.EdittextDUIAssessmentCenterPhoneNumber.Text = formattedFlatString;
					_control.EdittextDUIAssessmentCenterPhoneNumber.SetSelection(_control.EdittextDUIAssessmentCenterPhoneNumber.Text.Length - _duiCenterCursorComplement);
				}
				else if (cleanString.Length >= 3 && !_duiCenterBackspacingFlag)
				{
					_duiCenterEditedFlag = true;
					string formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3);
					_control.EdittextDUIAssessmentCenterPhoneNumber.Text = formattedFlatString;
					_control.EdittextDUIAssessmentCenterPhoneNumber.SetSelection(_control.EdittextDUIAssessmentCenterPhoneNumber.Text.Length - _duiCenterCursorComplement);
				}
			}
			else
			{
				_duiCenterEditedFlag = false;
			}
		}

		void EditTextDUIAssessmentCenterPhoneNumber_BeforeTextChanged(object sender, TextChangedEventArgs e)
		{
			_duiCenterCursorComplement = e.Text.ToString().Length - _control.EdittextDUIAssessmentCenterPhoneNumber.SelectionStart;
			if (e.BeforeCount > e.AfterCount)
				_duiCenterBackspacingFlag = true;
			else
				_duiCenterBackspacingFlag = false;
		}

		/// <summary>
		/// Same formatter as the attorney field, with its own state (_other…).
		/// </summary>
		void EditTextOtherPhoneNumber_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			string phone = e.Editable.ToString();
			Regex regex = new Regex("[^\\d]");
			string cleanString = regex.Replace(phone, "");

			// The guard against re-entrant formatting works the same way as _attorneyEditedFlag in
			// the attorney handler.
			if (!_otherEditedFlag)
			{
				if (cleanString.Length >= 6 && !_otherBackspacingFlag)
				{
					_otherEditedFlag = true;
					string formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3, 3)
						+ "-" + cleanString.Substring(6);
					_control.EdittextOtherPhoneNumber.Text = formattedFlatString;
					_control.EdittextOtherPhoneNumber.SetSelection(_control.EdittextOtherPhoneNumber.Text.Length - _otherCursorComplement);
				}
				else if (cleanString.Length >= 3 && !_otherBackspacingFlag)
				{
					_otherEditedFlag = true;
					string formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3);
					_control.EdittextOtherPhoneNumber.Text = formattedFlatString;
					_control.EdittextOtherPhoneNumber.SetSelection(_control.EdittextOtherPhoneNumber.Text.Length - _otherCursorComplement);
				}
			}
			else
			{
				_otherEditedFlag = false;
			}
		}

		void EditTextOtherPhoneNumber_BeforeTextChanged(object sender, TextChangedEventArgs e)
		{
			_otherCursorComplement = e.Text.ToString().Length - _control.EdittextOtherPhoneNumber.SelectionStart;
			if (e.BeforeCount > e.AfterCount)
				_otherBackspacingFlag = true;
			else
				_otherBackspacingFlag = false;
		}

		void ButtonChangepasswordSave_Click(object sender, EventArgs e)
		{
			SetChangePassword();
		}

		/// <summary>
		/// Clears confirm before new, then focuses the new-password field so the next entry starts
		/// there.
		/// </summary>
		void ClearChangePasswordFild()
		{
			_control.EditTextConfirmPassword.Text = string.Empty;
			_control.EditTextNewPassword.Text = string.Empty;
			_control.EditTextNewPassword.RequestFocus();
		}

		/// <summary>
		/// Sends both trimmed passwords to the view model without any check in this fragment; the
		/// indicator shown here is dismissed in ViewModelChangePassword_OpeartaionEvent.
		/// </summary>
		void SetChangePassword()
		{
			try
			{
				AppManager.getInstance().hideKeyBoard(Activity);
				_waitIndicator.Show();
				ChangePasswordModel _changePasswordModel = new ChangePasswordModel
				{
					NewPassword = _control.EditTextNewPassword.Text.Trim(),
					ConfirmPassword = _control.EditTextConfirmPassword.Text.Trim()
				};
				_viewModelChangePassword.ChangePasswordServiceCall(_changePasswordModel);
			}
			catch (Exception ex)
			{
				Console.WriteLine("SetChangePassword:" + ex.Message);
			}
		}

		/// <summary>
		/// Result 1 shows the server message as an alert. Result 0 logs, clears and collapses the
		/// section, then shows a dialog whose OK leads to login. Any other result only dismisses
		/// the indicator.
		/// </summary>
		void ViewModelChangePassword_OpeartaionEvent(object sender, OperationEventArgs e)
		{
			string errorMessage = string.Empty;
			try
			{
				_waitIndicator.Dismiss();
				if (e.Result == 1)
				{
					errorMessage = e.Message;
				}
				else if (e.Result == 0)
				{
					LogEvent.CE_PasswordUpdateSaveClick();
                    LogEvent.ProfilePasswordUpdateSave();
                    LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Profile, AppConstant.SUCCESS_PASSWORD_CHANGE);
					ClearChangePasswordFild();
					CloseChangePassword();
					// The success message goes through AlertMessageOk, not AppAlertDialog, so the
					// user is sent to login after confirming.
					AlertMessageOk(Activity, e.Message);
				}

				if (!string.IsNullOrEmpty(errorMessage))
				{
					LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Profile, errorMessage);
					AppAlertDialog.ShowAlert((AppCompatActivity)Activity, errorMessage);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Builds a non-cancelable dialog: back or an outside tap cannot dismiss it, so OK and its
		/// GotoLogin call are the only way out.
		/// </summary>
		public void AlertMessageOk(Context context, string StrErrorMessage)
		{
			try
			{
				_alertDialog = new AlertDialog.Builder(context);
				_alertDialog.SetCancelable(false);
				_alertDialog.SetMessage(StrErrorMessage);
				_alertDialog.SetPositiveButton("Ok", (senderAlert, args) =>
				{
					_alertDialog.Dispose();
					_mainActivity.GotoLogin();
				});
				_alertDialog.Show();
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.StackTrace);
			}
		}

		/// <summary>
		/// Cancel logs, hides the keyboard and collapses the section; CloseChangePassword clears
		/// the fields again and hides the keyboard again, so repeating this is harmless.
		/// </summary>
		void ButtonChangePasswordCancle_Click(object sender, EventArgs e)
		{
			LogEvent.CE_PasswordUpdateCancelClick();
			AppManager.getInstance().hideKeyBoard(Activity);
			ClearChangePasswordFild();
			CloseChangePassword();
		}

		/// <summary>
		/// Same result convention as the other operation handlers. Success refreshes the cached
		/// address and the display; errors are shown as alerts.
		/// </summary>
		void ViewModelUpdateProfileAddress_OperationEvent(object sender, OperationEventArgs e)
		{
			string errorMessage = string.Empty;
			try
			{
				_waitIndicator.Dismiss();
				if (e.Result == 1)
				{
					errorMessage = e.Message;
				}
				else if (e.Result == 0)
				{
					UpadateAddressSuccessResponse();
				}

				if (!string.IsNullOrEmpty(errorMessage))
				{
					// An error containing the out-of-state zip text is shown as that fixed
					// sentence alone and is not sent to analytics; every other error is logged and
					// then shown.
					if (errorMessage.Contains("The zip code you have entered is out of state."))
					{
						AppAlertDialog.ShowAlert((AppCompatActivity)Activity, "The zip code you have entered is out of state.");
					}
					else
					{
						LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Profile, errorMessage);
						AppAlertDialog.ShowAlert((AppCompatActivity)Activity, errorMessage);
					}

				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Copies the edited fields into the cached address, redraws the display from the cache,
		/// and switches back to the display view if the edit view is still showing.
		/// </summary>
		void UpadateAddressSuccessResponse()
		{
			LogEvent.CE_InfoUpdateSaveClick();
            LogEvent.ProfileInfoUpdateSave();
            LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Profile, AppConstant.SUCCESS_ADDRESS_CHANGE);
			// UpdateViewModelAddress writes the trimmed values without the state.
			// SetDataInModelForAddress then writes all five fields, including StateCode, as raw
			// text, and BindProfileAddress reads whatever these two leave in the cache.
			UpdateViewModelAddress();
			SetDataInModelForAddress();
			BindProfileAddress();
			if (_control.ViewSwitcherAddress.CurrentView == _control.LinearLayoutChangeAddress)
			{
				_control.ViewSwitcherAddress.ShowPrevious();
			}
			AppAlertDialog.ShowAlert((AppCompatActivity)Activity, AppConstant.SUCCESS_ADDRESS_CHANGE);
		}

		/// <summary>
		/// Does nothing for an empty list. More than three leases caps the list container at 250 dp
		/// so that it scrolls rather than growing the page.
		/// </summary>
		void BindViewLeaseAdapter(List<CustomerLease> customerLeases)
		{
			try
			{
				if (customerLeases.Count > 0)
				{
					if (customerLeases.Count > 3)
					{
						int Height = AppManager.getInstance().convertDpToPixel(Activity, 250);
						_control.LinearLayoutViewLeaseList.LayoutParameters.Height = Height;
					}
					// The adapter gets this fragment as its listener, which is how row taps reach
					// OnViewButtonClick.
					_viewLeaseAdapter = new ViewLeaseAdapter(customerLeases, this);
					_control.RecyclerViewViewLease.SetLayoutManager(new LinearLayoutManager(Activity));
					Drawable divider = ContextCompat.GetDrawable(Activity, Resource.Drawable.divider);
					_control.RecyclerViewViewLease.AddItemDecoration(new DividerItemDecoration(divider));
					_control.RecyclerViewViewLease.SetAdapter(_viewLeaseAdapter);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Handles the initial profile load: success binds the address, contacts and leases, and
		/// Result 1 logs and shows the message.
		/// </summary>
		void ViewModelProfile_OperationEvent(object sender, OperationEventArgs e)
		{

			string errorMessage = string.Empty;
			try
			{
				_waitIndicator.Dismiss();
				if (e.Result == 1)
				{
					errorMessage = e.Message;
				}
				else if (e.Result == 0)
				{
					ProfileSuccessResponse();
				}
				if (!string.IsNullOrEmpty(errorMessage))
				{
					LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Profile, errorMessage);
					AppAlertDialog.ShowAlert((AppCompatActivity)Activity, errorMessage);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// The edit icon shows only when an account is loaded and CanChangeHomeAddress is true; a
		/// null account hides it.
		/// </summary>
		void AddressEditable()
		{
			if (_viewModelProfile.Account != null && _viewModelProfile.Account.CanChangeHomeAddress)
			{
				_control.ImageViewEditAddress.Visibility = ViewStates.Visible;
			}
			else
			{
				_control.ImageViewEditAddress.Visibility = ViewStates.Gone;
			}
		}

		void ProfileSuccessResponse()
		{
			AddressEditable();
			BindProfileAddress();
			BindDUIContact();

			// The lease section is hidden entirely when the list is null or empty, so its header
			// cannot be tapped open onto nothing.
			if (_viewModelProfile.CustomerLeases != null && _viewModelProfile.CustomerLeases.Count > 0)
			{
				_control.LinearLayoutViewLeaseParent.Visibility = ViewStates.Visible;
				_customerLeaseslist = new List<CustomerLease>();
				_customerLeaseslist = _viewModelProfile.CustomerLeases;
				BindViewLeaseAdapter(_viewModelProfile.CustomerLeases);
			}
			else
			{
				_control.LinearLayoutViewLeaseParent.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Shows the out-of-state confirmation; choosing accept-and-continue goes to
		/// MDialog_ButtonAcceptContinueClick, which sends the address update.
		/// </summary>
		void SetPopUpOuterStateDailoge()
		{
			try
			{
				Bundle bundle = new Bundle();
				bundle.PutString(Constants.ARG_UPDATE_ADDRESS_MESSAGE, AppConstant.Dialog_entered_is_out_of_state);
				var dialog = DailogeFragmentUpdateAddress.NewInstance(bundle);
				dialog.Arguments = bundle;
				dialog.ButtonAcceptContinueClick += MDialog_ButtonAcceptContinueClick;
				// Shown through ChildFragmentManager, so the dialog belongs to this fragment
				// rather than to the activity.
				dialog.Show(ChildFragmentManager, "");
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.StackTrace);
			}
		}

		void MDialog_ButtonAcceptContinueClick(object sender, DialogEventArg e)
		{
			UpdateProfileAddressServiceCall();
		}

		/// <summary>
		/// Cancelling rebinds the contacts from the cache, dropping unsaved edits, then makes the
		/// fields read-only again.
		/// </summary>
		void ButtonDuiCancle_Click(object sender, EventArgs e)
		{
			LogEvent.CE_ContactsUpdateCancelClick();
			BindDUIContact();
			DisableEditTextDUI();
		}

		void ButtonDuiSave_Click(object sender, EventArgs e)
		{
			UpdateDUIContacts();
		}

		/// <summary>
		/// Enters contact edit mode: the pencil is swapped for Save/Cancel, and every contact field
		/// is enabled with a border before the first field gets focus.
		/// </summary>
		void ImageViewEditDUIContact_Click(object sender, EventArgs e)
		{
			try
			{
				_control.ImageViewEditDUIContact.Visibility = ViewStates.Gone;
				_control.LinearLayoutButtonSaveCancle.Visibility = ViewStates.Visible;
				SetEditTextBorder(_control.EdittextAttorneryName, true);
				SetEditTextBorder(_control.EdittextAttorneyPhoneNumber, true);
				SetEditTextBorder(_control.EdittextAttorneyEmail, true);
				SetEditTextBorder(_control.EdittextSR22InsuranceCompany, true);
				SetEditTextBorder(_control.EdittextSR22InsuranceCompany, true);
				SetEditTextBorder(_control.EdittextSR22InsuranceCompanyPhoneNumber, true);
				SetEditTextBorder(_control.EdittextSR22InsuranceCompanyEmail, true);
				SetEditTextBorder(_control.EdittextDUIAssessmentCenterName, true);
				SetEditTextBorder(_control.EdittextDUIAssessmentCenterPhoneNumber, true);
				SetEditTextBorder(_control.EdittextDUIAssessmentCenterEmail, true);
				SetEditTextBorder(_control.EdittextOtherName, true);
				SetEditTextBorder(_control.EdittextOtherPhoneNumber, true);
				SetEditTextBorder(_control.EdittextOtherEmail, true);
				_control.EdittextAttorneryName.RequestFocus();
			}
			catch (Exception ex)
			{
				LogWrapper.Info(ex.StackTrace);
			}
		}

		/// <summary>
		/// true enables the field with a bordered background and 10 dp padding on all sides; false
		/// disables it, removes the border and sets zero padding, so read-only values look like
		/// plain text.
		/// </summary>
		void SetEditTextBorder(EditText editText, bool status)
		{
			if (status)
			{
				editText.Enabled = true;
				editText.SetBackgroundResource(Resource.Drawable.edittext_style_border);
				int pixel = AppManager.getInstance().convertDpToPixel(Activity, 10);
				editText.SetPadding(pixel, pixel, pixel, pixel);
			}
			else
			{
				editText.Enabled = false;
				editText.SetBackgroundResource(Resource.Drawable.edittext_style_without_border);
				int pixel = AppManager.getInstance().convertDpToPixel(Activity, 0);
				editText.SetPadding(pixel, pixel, pixel, pixel);
			}
		}

		/// <summary>
		/// Runs only while the edit view is showing. A state that differs from the stored StateCode
		/// asks for confirmation before saving; the same state saves at once.
		/// </summary>
		void ButtonSaveAddress_Click(object sender, EventArgs e)
		{
			if (_control.ViewSwitcherAddress.CurrentView == _control.LinearLayoutChangeAddress)
			{
				AppManager.getInstance().hideKeyBoard(Activity);
				// The state field is kept upper case by EditTextEditState_AfterTextChanged, so
				// this exact string compare is made against upper-case input.
				if (_control.EditTextEditState.Text != _viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.StateCode)
				{
					SetPopUpOuterStateDailoge();
				}
				else
				{
					UpdateProfileAddressServiceCall();
				}
			}
		}

		/// <summary>
		/// The indicator is dismissed in ViewModelUpdateProfileAddress_OperationEvent. All fields
		/// are trimmed and the state is upper-cased once more before sending.
		/// </summary>
		void UpdateProfileAddressServiceCall()
		{
			_waitIndicator.Show();
			UpdateProfileAddressModel _profileModel = new UpdateProfileAddressModel
			{
				AddressLine1 = _control.EditTextEditAdresss1.Text.Trim(),
				AddressLine2 = _control.EditTextEditAdresss2.Text.Trim(),
				City = _control.EditTextCity.Text.Trim(),
				PostalCode = _control.EditTextEditPostalCode.Text.Trim(),
				StateCd = _control.EditTextEditState.Text.ToUpper().Trim()
			};

			_viewModelUpdateProfileAddress.CustomerProfileAddressService(_profileModel);
		}

		/// <summary>
		/// Also triggered through PerformClick when other sections open; the view check makes it a
		/// no-op, with no analytics event, unless the address editor is open.
		/// </summary>
		void ButtonCancelAddress_Click(object sender, EventArgs e)
		{
			if (_control.ViewSwitcherAddress.CurrentView == _control.LinearLayoutChangeAddress)
			{
				AppManager.getInstance().hideKeyBoard(Activity);
				// Rebinding before ShowPrevious puts the cached values back in place of unsaved
				// edits.
				BindProfileAddress();
				_control.ViewSwitcherAddress.ShowPrevious();
				LogEvent.CE_InfoUpdateCancelClick();
			}
		}

		/// <summary>
		/// Toggles the password section. Opening it collapses contacts and leases and cancels any
		/// open address edit, so only one section is expanded at a time.
		/// </summary>
		void LinearLayoutChangePassword_Click(object sender, EventArgs e)
		{
			AppManager.getInstance().hideKeyBoard(Activity);
			if (_control.LinearLayoutChangePasswordDetail.Visibility == ViewStates.Gone)
			{
				CloseDUI();
				CloseLease();
				_control.ButtonAddressCancel.PerformClick();
				OpenChangePassword();
			}
			else
			{
				CloseChangePassword();
			}
		}

		/// <summary>
		/// Moves from the address display to the editor and collapses the other sections; it does
		/// nothing if the editor is already showing.
		/// </summary>
		void ImageViewEditAddress_Click(object sender, EventArgs e)
		{
			if (_control.ViewSwitcherAddress.CurrentView == _control.LinearLayoutDisplayAddress)
			{
				_control.ViewSwitcherAddress.ShowNext();
				CloseChangePassword();
				CloseDUI();
				CloseLease();
			}
		}

		/// <summary>
		/// Opening contacts closes the other sections. Closing it restores the saved values and the
		/// read-only field state through CloseDUI.
		/// </summary>
		void LinearLayoutImportantDUIContacts_Click(object sender, EventArgs e)
		{
			AppManager.getInstance().hideKeyBoard(Activity);
			if (_control.LinearLayoutImportantDUIContacts.Visibility == ViewStates.Gone)
			{
				OpenDUI();
				CloseLease();
				CloseChangePassword();
				_control.ButtonAddressCancel.PerformClick();
			}
			else
			{
				BindProfileAddress();
				CloseDUI();
			}
			// Scrolls to the bottom on both open and close so that the section just toggled stays
			// in view.
			_control.ScrollViewProfile.FullScroll(FocusSearchDirection.Down);
		}

		/// <summary>
		/// Highlights the header, turns the arrow 90 degrees and shows the contacts with a
		/// slide-down; after the animation, A_AnimationEnd scrolls to the bottom.
		/// </summary>
		void OpenDUI()
		{
			_control.TextViewImportantDUIContacts.SetTextColor(Color.ParseColor(Activity.GetString(Resource.Color.color_dodger_blue_TextColor)));
			_control.ImageViewImportantDUIContacts.Animate().Rotation(90);
			_control.LinearLayoutImportantDUIContacts.Visibility = ViewStates.Visible;
			Slidedown(Activity, _control.LinearLayoutImportantDUIContacts);
		}

		/// <summary>
		/// Besides hiding the section, this rebinds the contacts from the cache and resets the
		/// fields to read-only, so collapsing always discards unsaved contact edits.
		/// </summary>
		void CloseDUI()
		{
			_control.TextViewImportantDUIContacts.SetTextColor(Color.ParseColor(Activity.GetString(Resource.Color.color_black_TextColor)));
			_control.ImageViewImportantDUIContacts.Animate().Rotation(0);
			SlideUp(Activity, _control.LinearLayoutImportantDUIContacts);
			_control.LinearLayoutImportantDUIContacts.Visibility = ViewStates.Gone;
			BindDUIContact();
			DisableEditTextDUI();
		}

		void DisableEditTextDUI()
		{
			_control.ImageViewEditDUIContact.Visibility = ViewStates.Visible;
			_control.LinearLayoutButtonSaveCancle.Visibility = ViewStates.Gone;
			SetEditTextBorder(_control.EdittextAttorneryName, false);
			SetEditTextBorder(_control.EdittextAttorneyPhoneNumber, false);
			SetEditTextBorder(_control.EdittextAttorneyEmail, false);
			SetEditTextBorder(_control.EdittextSR22InsuranceCompany, false);
			SetEditTextBorder(_control.EdittextSR22InsuranceCompanyPhoneNumber, false);
			SetEditTextBorder(_control.EdittextSR22InsuranceCompanyEmail, false);
			SetEditTextBorder(_control.EdittextDUIAssessmentCenterName, false);
			SetEditTextBorder(_control.EdittextDUIAssessmentCenterPhoneNumber, false);
			SetEditTextBorder(_control.EdittextDUIAssessmentCenterEmail, false);
			SetEditTextBorder(_control.EdittextOtherName, false);
			SetEditTextBorder(_control.EdittextOtherPhoneNumber, false);
			SetEditTextBorder(_control.EdittextOtherEmail, false);
		}

		/// <summary>
		/// More than one vehicle opens the picker dialog; zero or one vehicle, or a null list, only
		/// refreshes the label.
		/// </summary>
		void LinearLayoutVehicle_Click(object sender, EventArgs e)
		{
			try
			{
				AppManager.getInstance().hideKeyBoard(Activity);
				var vehicalList = _viewModelProfile.VehcleList();
				if (vehicalList != null && vehicalList.Count > 1)
				{
					DialogeVehicalChange(vehicalList);
				}
				else
				{
					CheckVehicleCount();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.StackTrace);
			}
		}

		/// <summary>
		/// The vehicle list is passed through a static property of the dialog class, set before
		/// Show, since the dialog is created with no arguments.
		/// </summary>
		void DialogeVehicalChange(List<VehicleInfo> vehicaleList)
		{
			DailogFragmentVehical _dailogFragmentVehical = new DailogFragmentVehical();
			_control.ImageViewVehicle.Visibility = ViewStates.Visible;
			DailogFragmentVehical.VehicleInfos = vehicaleList;
			FragmentManager transaction = Activity.SupportFragmentManager;
			_dailogFragmentVehical.adapterEvent += PopDailogFragment_adapterEvent;
			_dailogFragmentVehical.Show(transaction, "Dailog");
			if (_viewModelProfile.AccountDetails != null && _viewModelProfile.AccountDetails.Count > 0)
			{
				// Labels the entry whose CustomerId matches the stored customer ID; with no match,
				// the label stays as it was.
				var filter = vehicaleList.Find(rc => rc.CustomerId == _customerId);
				if (filter != null)
				{
					_control.TextViewVehicle.Text = "View-" + filter.VehicleDetails;
				}
			}
		}

		/// <summary>
		/// On picking a vehicle, marks the push token as unsynced and clears the stored token,
		/// switches the view model to the chosen customer, then replaces this screen with the
		/// dashboard.
		/// </summary>
		void PopDailogFragment_adapterEvent(object sender, EventArg e)
		{
			_preferences.Edit().PutBoolean(Constants.PrefIsTokenSynced, false).Apply();
			_preferences.Edit().PutString(Constants.PrefFCMToken, string.Empty).Apply();
			_control.TextViewVehicle.Text = "View-" + e.VehicalName;
			_viewModelProfile.UpdateAccountDetails(e.CustomerId);
			_mainActivity.ReplaceToDashboard();
		}

		/// <summary>
		/// With exactly one vehicle its details are shown and the arrow is made Invisible, so it
		/// keeps its layout space. In every other case the label uses the account's year, make and
		/// model, and the arrow stays visible.
		/// </summary>
		void CheckVehicleCount()
		{
			var vehicaleList = _viewModelProfile.VehcleList();
			if (vehicaleList != null && vehicaleList.Count == 1)
			{
				_control.TextViewVehicle.Text = "Viewing-" + vehicaleList[0].VehicleDetails;
				_control.ImageViewVehicle.Visibility = ViewStates.Invisible;
			}
			else
			{
				_control.TextViewVehicle.Text = "Viewing-" + _account.VehicleYrMakeModel;
				_control.ImageViewVehicle.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Reads the static selection held by DailogFragmentVehical and leaves the label unchanged
		/// when nothing is selected.
		/// </summary>
		public void SetPopUpVehicleData()
		{
			if (DailogFragmentVehical.VehicleData != null)
			{
				_control.TextViewVehicle.Text = "View-" + DailogFragmentVehical.VehicleData.VehicleDetails;
			}
		}

		/// <summary>
		/// Same one-open-section rule as the contacts and password toggles, applied to the lease
		/// list.
		/// </summary>
		void LinearLayoutViewLease_Click(object sender, EventArgs e)
		{
			AppManager.getInstance().hideKeyBoard(Activity);
			if (_control.LinearLayoutViewLeaseList.Visibility == ViewStates.Gone)
			{
				OpenLease();
				CloseDUI();
				CloseChangePassword();
				_control.ButtonAddressCancel.PerformClick();
			}
			else
			{
				CloseLease();
			}
			_control.ScrollViewProfile.FullScroll(FocusSearchDirection.Down);
		}

		void OpenLease()
		{
			_control.TextViewLease.SetTextColor(Color.ParseColor(Activity.GetString(Resource.Color.color_dodger_blue_TextColor)));
			_control.ImageViewViewLease.Animate().Rotation(90);
			_control.LinearLayoutViewLeaseList.Visibility = ViewStates.Visible;
			Slidedown(Activity, _control.LinearLayoutViewLeaseList);
		}

		/// <summary>
		/// The text is set to black and the arrow rotated back before the slide-up, and the list is
		/// then set to Gone.
		/// </summary>
		void CloseLease()
		{
			_control.TextViewLease.SetTextColor(Color.ParseColor(Activity.GetString(Resource.Color.color_black_TextColor)));
			_control.ImageViewViewLease.Animate().Rotation(0);
			SlideUp(Activity, _control.LinearLayoutViewLeaseList);
			_control.LinearLayoutViewLeaseList.Visibility = ViewStates.Gone;
		}

		void OpenChangePassword()
		{
			_control.TextViewChangePassword.SetTextColor(Color.ParseColor(Activity.GetString(Resource.Color.color_dodger_blue_TextColor)));
			_control.ImageViewChangePassword.Animate().Rotation(90);
			_control.LinearLayoutChangePasswordDetail.Visibility = ViewStates.Visible;
			_control.EditTextNewPassword.RequestFocus();
		}

		/// <summary>
		/// Also clears both password fields, so reopening the section always starts empty.
		/// </summary>
		void CloseChangePassword()
		{
			AppManager.getInstance().hideKeyBoard(Activity);
			_control.TextViewChangePassword.SetTextColor(Color.ParseColor(Activity.GetString(Resource.Color.color_black_TextColor)));
			_control.ImageViewChangePassword.Animate().Rotation(0);
			_control.LinearLayoutChangePasswordDetail.Visibility = ViewStates.Gone;
			ClearChangePasswordFild();
		}

		/// <summary>
		/// The end handler is attached before the animation starts, so each slide-down finishes by
		/// scrolling the page to the bottom.
		/// </summary>
		public void Slidedown(Context ctx, View v)
		{
			Animation a = AnimationUtils.LoadAnimation(ctx, Resource.Animation.slide_down);
			a.AnimationEnd += A_AnimationEnd;
			if (a != null)
			{
				a.Reset();
				if (v != null)
				{
					v.ClearAnimation();
					v.StartAnimation(a);
				}
			}
		}

		void A_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
		{
			_control.ScrollViewProfile.FullScroll(FocusSearchDirection.Down);
		}

		/// <summary>
		/// Static and has no end handler; callers set the view to Gone right after calling it.
		/// </summary>
		public static void SlideUp(Context ctx, View v)
		{
			Animation a = AnimationUtils.LoadAnimation(ctx, Resource.Animation.slide_up);
			if (a != null)
			{
				a.Reset();
				if (v != null)
				{
					v.StartAnimation(a);
					v.ClearAnimation();
				}
			}
		}

		/// <summary>
		/// The request runs through the view model; its result arrives in
		/// ViewModelProfile_OperationEvent, which dismisses the indicator shown here.
		/// </summary>
		void ProfileServiceCall()
		{
			try
			{
				_waitIndicator.Show();
				ProfileModel profileModel = new ProfileModel();
				_viewModelProfile.ProfileServiceCallAsync(profileModel);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Address binding is delegated to BindCustomerAddress; this method also sets the name and
		/// the customer ID line. Any exception, including one from a missing response, is caught
		/// and written to the console.
		/// </summary>
		void BindProfileAddress()
		{
			try
			{
				StringBuilder address = new StringBuilder();
				CustomerAddressResponse customerAddressResponse = _viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse;
				if (customerAddressResponse != null)
				{
					BindCustomerAddress _bindCustomerAddress = new BindCustomerAddress(customerAddressResponse, _control);
					_bindCustomerAddress.BindProfileAddress();
					CustomerName(customerAddressResponse);
					DisplayCustomerID();
				}
				if (!string.IsNullOrEmpty(address.ToString()))
				{
					_control.TextViewAddress.Text = address.ToString();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// A non-empty name is both shown and saved to preferences under PrefProfileName; an empty
		/// name only blanks the label and leaves the saved value alone.
		/// </summary>
		void CustomerName(CustomerAddressResponse customerAddressResponse)
		{
			if (!string.IsNullOrEmpty(customerAddressResponse.Name))
			{
				_control.TextviewName.Text = customerAddressResponse.Name;
				_preferences.Edit().PutString(Constants.PrefProfileName, customerAddressResponse.Name).Apply();
			}
			else
			{
				_control.TextviewName.Text = string.Empty;
			}
		}

		/// <summary>
		/// A customer ID of -1, or a null account, hides the ID line instead of showing "Customer
		/// Id: -1".
		/// </summary>
		void DisplayCustomerID()
		{
			if (_account != null && _account.CustomerID != -1)
			{
				_control.TextViewCustomerID.Visibility = ViewStates.Visible;
				_control.TextViewCustomerID.Text = "Customer Id: " + _account.CustomerID;
			}
			else
			{
				_control.TextViewCustomerID.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Redraws the contact fields from the cached response and remembers its renewal date for
		/// UpdateViewModelDui.
		/// </summary>
		void BindDUIContact()
		{
			try
			{
				CustomerDuiInformationResponse customerDuiInformationResponse = _viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse;
				if (customerDuiInformationResponse != null)
				{
					BindBindDUIContact _bindBindDUIContact = new BindBindDUIContact(customerDuiInformationResponse, _control);
					_bindBindDUIContact.BindDUIContact();
					_policyRenewalDate = customerDuiInformationResponse.PolicyRenewalDate;

				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Writes the editor's raw, untrimmed text into the cached address, StateCode included, so
		/// the next BindProfileAddress shows these values.
		/// </summary>
		void SetDataInModelForAddress()
		{
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.AddressLine1 = _control.EditTextEditAdresss1.Text;
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.AddressLine2 = _control.EditTextEditAdresss2.Text;
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.City = _control.EditTextCity.Text;
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.PostalCode = _control.EditTextEditPostalCode.Text;
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.StateCode = _control.EditTextEditState.Text;
		}

		/// <summary>
		/// The position comes from the adapter built on _customerLeaseslist and is used as an index
		/// into it; the lease document is then opened through PDFViewer and the view is logged.
		/// </summary>
		public void OnViewButtonClick(int postion)
		{
			try
			{
				if (_customerLeaseslist != null && _customerLeaseslist.Count > 0)
				{
					CustomerLease customerLease = _customerLeaseslist[postion];
					PDFViewer pdphelper = new PDFViewer((ActivityMain)Activity);
					pdphelper.ViewSignDocumentServiceCall(customerLease, Activity, "View Lease");

                    LogEvent.CE_LeaseViewLinkClick(customerLease.LeaseDescription);
                    LogEvent.ProfileLeaseViewClick(customerLease.LeaseDescription);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// The phone numbers are sent as they are displayed, so they include the brackets, space
		/// and dash added by the formatter. PolicyRenewalDate is sent empty.
		/// </summary>
		void UpdateDUIContacts()
		{
			try
			{
				AppManager.getInstance().hideKeyBoard(Activity);
				_waitIndicator.Show();
				UpdateDuiContactModel updateDuiContactModel = new UpdateDuiContactModel
				{
					AttorneyName = _control.EdittextAttorneryName.Text.Trim(),
					AttorneyPhoneNumber = _control.EdittextAttorneyPhoneNumber.Text.Trim(),
					AttorneyEmailAddress = _control.EdittextAttorneyEmail.Text.Trim(),
					SR22InsuranceAgentName = _control.EdittextSR22InsuranceCompany.Text.Trim(),
					SR22InsuranceAgentPhoneNumber = _control.EdittextSR22InsuranceCompanyPhoneNumber.Text.Trim(),
					SR22InsuranceAgentEmailAddress = _control.EdittextSR22InsuranceCompanyEmail.Text.Trim(),
					DUIAssessmentCenterName = _control.EdittextDUIAssessmentCenterName.Text.Trim(),
					DUIAssessmentCenterPhoneNumber = _control.EdittextDUIAssessmentCenterPhoneNumber.Text.Trim(),
					DUIAssessmentCenterEmailAddress = _control.EdittextDUIAssessmentCenterEmail.Text.Trim(),
					OtherName = _control.EdittextOtherName.Text.Trim(),
					OtherPhoneNumber = _control.EdittextOtherPhoneNumber.Text.Trim(),
					OtherEmailAddress = _control.EdittextOtherEmail.Text.Trim(),
					PolicyRenewalDate = string.Empty
				};

				_viewModelProfile.DUIContactUpdateServiceCall(updateDuiContactModel);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Same result convention as the other handlers; success goes to DuiContactSucessResponse.
		/// </summary>
		void ViewModelProfile_UpdateDUIOpeartaionEvent(object sender, OperationEventArgs e)
		{

			string errorMessage = string.Empty;
			try
			{
				_waitIndicator.Dismiss();
				if (e.Result == 1)
				{
					errorMessage = e.Message;
				}
				else if (e.Result == 0)
				{
					DuiContactSucessResponse();
				}
				if (!string.IsNullOrEmpty(errorMessage))
				{
					LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Profile, errorMessage);
					AppAlertDialog.ShowAlert((AppCompatActivity)Activity, errorMessage);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Saves the field values into the cache before locking the fields, so a later CloseDUI or
		/// Cancel rebinds the saved values and not the old ones.
		/// </summary>
		void DuiContactSucessResponse()
		{
			LogEvent.CE_ContactsUpdateSaveClick();
            LogEvent.ProfileContactsUpdateSave();
			UpdateViewModelDui();
			DisableEditTextDUI();
            LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Profile, AppConstant.SUCCESS_DUI_CHANGE);
			AppAlertDialog.ShowAlert((AppCompatActivity)Activity, AppConstant.SUCCESS_DUI_CHANGE);
		}

		/// <summary>
		/// StateCode is not set here; SetDataInModelForAddress sets it in the same success path.
		/// </summary>
		void UpdateViewModelAddress()
		{
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.AddressLine1 = _control.EditTextEditAdresss1.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.AddressLine2 = _control.EditTextEditAdresss2.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.City = _control.EditTextCity.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerAddressResponse.PostalCode = _control.EditTextEditPostalCode.Text.Trim();
		}

		/// <summary>
		/// Copies all twelve contact fields from the form into the cached response. The renewal
		/// date comes from _policyRenewalDate, because the request sent only an empty one.
		/// </summary>
		void UpdateViewModelDui()
		{
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.AttorneyName = _control.EdittextAttorneryName.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.AttorneyPhoneNumber = _control.EdittextAttorneyPhoneNumber.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.AttorneyEmailAddress = _control.EdittextAttorneyEmail.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.SR22InsuranceAgentName = _control.EdittextSR22InsuranceCompany.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.SR22InsuranceAgentPhoneNumber = _control.EdittextSR22InsuranceCompanyPhoneNumber.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.SR22InsuranceAgentEmailAddress = _control.EdittextSR22InsuranceCompanyEmail.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.DUIAssessmentCenterName = _control.EdittextDUIAssessmentCenterName.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.DUIAssessmentCenterPhoneNumber = _control.EdittextDUIAssessmentCenterPhoneNumber.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.DUIAssessmentCenterEmailAddress = _control.EdittextDUIAssessmentCenterEmail.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.OtherName = _control.EdittextOtherName.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.OtherPhoneNumber = _control.EdittextOtherPhoneNumber.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.OtherEmailAddress = _control.EdittextOtherEmail.Text.Trim();
			_viewModelProfile.ProfileAPIResponse.DATA.CustomerDUIInformationResponse.PolicyRenewalDate = _policyRenewalDate;
		}
	}
}

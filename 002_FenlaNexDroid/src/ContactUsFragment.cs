/*
 * Runs the contact form screen. It inflates the layout, wraps its widgets in a ContactUsControl,
 * fills the email box from saved preferences and fills the subject dropdown from
 * ViewModelContactUs. Picking a subject stores its text, and the submit button builds a
 * ContactUsModel from the form and hands it to the view model while a wait indicator shows. The
 * view model answers through OperationEvent, which hides the indicator and shows either the
 * returned error message or the success message, clearing part of the form on success. The spinner
 * open and close callbacks turn the dropdown arrow image.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Preferences;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Fenlanex;
using FenlaNex.Droid.Utility;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Implements CustomSpinner.IOnSpinnerEventsListener so the subject spinner, once given this
    /// fragment in UIReference, calls OnSpinnerOpened and OnSpinnerClosed here.
    /// </summary>
    public class ContactUsFragment : Android.Support.V4.App.Fragment, CustomSpinner.IOnSpinnerEventsListener
    {
        Android.Views.View _view;

        ContactUsControl _control;

        ViewModelContactUs _viewModelContactUs;

        Progress _waitIndicator;

        /// <summary>
        /// Subject text sent with the form; it stays empty until SpinnerSubject_ItemSelected runs.
        /// </summary>
        string _selectedSubjectValue = string.Empty;
        List<SubjectModal> _subjectList = new List<SubjectModal>(); // Contact subject dropdown Binding list.

        #region OVERRIDE METHODS
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Analytics : Screen Name
            LogEvent.SetCurrentScreen((AppCompatActivity)this.Activity, AnalyticsConst.ScreenName.ContactUs, null);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _waitIndicator = new Progress(Activity);
                _view = inflater.Inflate(Resource.Layout.ContactUsLayout, container, false);
                // Order matters: UIReference creates _control, which UIClickEvent needs for the
                // submit button, and UIClickEvent creates the view model whose subject list
                // BindSubjectSpinnerAdapter reads.
                UIReference();
                UIClickEvent();
                BindSubjectSpinnerAdapter();
            }
            catch (Exception e)
            {
                // Any setup failure is only logged, and the method still returns _view with
                // whatever was assigned before the failure.
                LogWrapper.Info(e.Message);
            }
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Runs UIReference a second time once the view exists, so a new ContactUsControl
            // replaces _control over the same _view, the spinner listener is set again and the
            // email box is refilled from preferences.
            UIReference();
        }
        #endregion

        #region UI EVENTS
        /// <summary>
        /// Method to hold reference to UIcomponent.
        /// </summary>
        void UIReference()
        {
            LogEvent.SetContext(this.Activity);
            _control = new ContactUsControl(_view);
            _control.SetReference();

            _control.SpinnerSubject.SetSpinnerEventsListener(this); // Set custom Listener for spinner subject

            // Bind User email address.
            var preferences = PreferenceManager.GetDefaultSharedPreferences(Activity);
            // Falls back to an empty string when no email has been saved, so the box starts blank.
            string loginEmail = preferences.GetString(Constants.PrefEmail, string.Empty);
            _control.EditTextEmail.Text = loginEmail;
        }

        void UIClickEvent()
        {
            _viewModelContactUs = new ViewModelContactUs();
            // The handler is attached before GetDashboardData is called, so an event raised from
            // that call is not missed.
            _viewModelContactUs.OperationEvent += ViewModelContactUs_operationEvent;
            _viewModelContactUs.GetDashboardData();
            _control.ButtonSubmit.Click += ButtonSubmit_Click;
        }

        /// <summary>
        /// Method to bind subject spinner adapter.
        /// </summary>
        void BindSubjectSpinnerAdapter()
        {
            _subjectList = _viewModelContactUs.GetSubjectList();
            // With an empty list no adapter is set and no selection handler is attached, so
            // _selectedSubjectValue stays empty and the form is sent with an empty subject.
            if (_subjectList.Count > 0)
            {
                _control.SpinnerSubject.SetSpinnerAdapterForSubject(_subjectList, this.Activity);

                _control.SpinnerSubject.ItemSelected += SpinnerSubject_ItemSelected; // Subject dropDown item selection event
            }
        }
        #endregion

        #region UI EVENTS
        void SpinnerSubject_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Set IsSelected property only in subject spinner currently selected 
            var subject = _subjectList[e.Position];
            // e.Position indexes _subjectList directly, which relies on the adapter showing the
            // list in the same order. Every entry whose Subject text equals the chosen one is
            // flagged, so entries sharing the same text are all marked, and the rest are cleared.
            foreach (var subj in _subjectList)
            {
                if (subj.Subject.Equals(subject.Subject))
                    subj.IsSelected = true;
                else
                    subj.IsSelected = false;
            }

            if (subject != null)
            {
                _selectedSubjectValue = subject.Subject;
            }
        }
        #endregion

        #region EVENT CALLBACK
        /// <summary>
        /// Operational Event callback
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">OperationEventArgs</param>
        void ViewModelContactUs_operationEvent(object sender, OperationEventArgs e)
        {
            string response = string.Empty;
            try
            {
                // The indicator is dismissed for every result; results other than 0 and 1 leave
                // response empty and show no alert.
                _waitIndicator.Dismiss();
                if (e.Result == 1)
                {
                    response = e.Message;
                    LogEvent.CE_ContactFormFieldError();
                }
                else if (e.Result == 0)
                {
                    //Handle success here
                    response = SetContactUsSuccesResponse();
                }
                // Faberic Analytics
                if (!string.IsNullOrEmpty(response))
                {
                    // Only a non-empty message is logged and shown, so a success without DATA
                    // produces no dialog.
                    LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.ContactUs, response);
                    AppAlertDialog.ShowAlert((AppCompatActivity)Activity, response);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ViewModelResendEmailValidation_PropertyChanged..." + ex.Message);
            }
        }

        string SetContactUsSuccesResponse()
        {
            string response = String.Empty;
            try
            {
                // A non-null DATA is what counts as success here, while the text shown comes from
                // ApiResponse.Message.
                if (_viewModelContactUs.ContactUsAPIResponse.DATA != null)
                {
                    LogEvent.ContactFormSubmitSuccess();
                    LogEvent.CE_ContactFormSubmitSuccess();

                    response = _viewModelContactUs.ContactUsAPIResponse.ApiResponse.Message;

                    // Clears only the message and moves the spinner back to position 0; the email
                    // box keeps its value for the next submission.
                    _control.EditTextMessage.Text = string.Empty;
                    _control.SpinnerSubject.SetSelection(0);
                }
                else
                {
                    // Leaves response empty, so the caller shows no alert.
                    LogEvent.CE_ContactFormError();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ViewModelResendEmailValidation_PropertyChanged..." + ex.Message);
            }
            return response;
        }
        #endregion

        #region SERVICE CALL METHODS
        void ButtonSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                LogEvent.CE_ContactFormSubmit();
                // ServiceCallContactUs has its own catch, so this outer catch mostly sees failures
                // from the analytics call.
                ServiceCallContactUs();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        void ServiceCallContactUs()
        {
            try
            {
                AppManager.getInstance().hideKeyBoard(Activity);
                // The indicator stays up until ViewModelContactUs_operationEvent dismisses it, or
                // until the catch below runs if building or sending the request throws.
                _waitIndicator.Show();
                ContactUsModel _contacUsModel = new ContactUsModel();
                _contacUsModel.EmailID = _control.EditTextEmail.Text;
                _contacUsModel.Message = _control.EditTextMessage.Text.Trim();
                // Joins first and last name with one space; string concatenation turns a null part
                // into an empty string, so a missing first name yields a leading space.
                _contacUsModel.Name = _viewModelContactUs.AuthenticateUserResponse.FirstName + " " + _viewModelContactUs.AuthenticateUserResponse.LastName;
                _contacUsModel.Subject = _selectedSubjectValue;
                _viewModelContactUs.ContactUsServiceCall(_contacUsModel);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                _waitIndicator.Dismiss();
            }
        }
        #endregion


        #region IOnSpinnerEventsListener

        public void OnSpinnerOpened()
        {
            // The arrow follows the spinner's own opened state rather than which callback fired:
            // 270 degrees while HasBeenOpened is true, otherwise 90.
            if (_control.SpinnerSubject.HasBeenOpened() == true)
            {
                _control.ImageViewDropDown.Rotation = 270;
            }
            else
            {
                _control.ImageViewDropDown.Rotation = 90;
            }
        }

        public void OnSpinnerClosed()
        {
            // Uses the same rule as OnSpinnerOpened, so the arrow goes back to 90 degrees once
            // HasBeenOpened reports false.
            if (_control.SpinnerSubject.HasBeenOpened() == true)
            {
                _control.ImageViewDropDown.Rotation = 270;
            }
            else
            {
                _control.ImageViewDropDown.Rotation = 90;
            }
        }

        #endregion
    }
}

/*
 * Shows a searchable list of service centers and lets the user make one of them the account's
 * default. On view creation it shows the account's current center and, if the account has a postal
 * code, requests centers near it. Results arrive through the change view model's OperationEvent
 * and replace the adapter's list. Tapping a row marks it selected and enables the set-default
 * button, which sends the previous and newly selected center IDs through the insert view model. On
 * success, a non-cancelable dialog names the chosen center and returns to the dashboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Fenlanex;
using FenlaNex.Droid.Adapter;
using Fragment = Android.Support.V4.App.Fragment;

namespace FenlaNex.Droid
{
    public class ChangeServiceCenterFragment : Fragment
    {
        #region UIControl,Initialization

        /// <summary>
        /// Inflated layout; every control is looked up from it through _control.
        /// </summary>
        private View _view;
        private ChangeServiceCenterControl _control;
        /// <summary>
        /// Rebuilt each time AlertMessageOk runs; the dialog-builder field keeps only the latest
        /// one.
        /// </summary>
        Android.Support.V7.App.AlertDialog.Builder _alertDialog;
        /// <summary>
        /// Created in BindChangeServiceCenterAdapter; its listServiceCenter is the list that
        /// selection, addresses, the set-default request and SwitchView all read.
        /// </summary>
        ChangeServiceCenterAdapter _changeServiceCenterAdapter;
        ViewModelChangeServiceCenter _viewModelChangeServiceCenter;
        ViewModelInsertServicecenter _viewModelInsertServicecenter;
        Progress _waitIndicator;
        Handler _mHandler;
        ActivityMain _mainActivity;
        /// <summary>
        /// Name of the most recently tapped center, used in the success message; stays null until a
        /// row is tapped.
        /// </summary>
        private string _serviceCenterName;
        /// <summary>
        /// While true, BindChangeServiceCenterAdapter does nothing, so no adapter is created.
        /// </summary>
        public bool _IsLoading;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            LogEvent.SetContext(Activity);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Order of the calls below matters: controls must be looked up before use, the view
            // models must exist before the default address is read, and the adapter must be bound
            // before the search result handler writes into it.
            _view = inflater.Inflate(Resource.Layout.FragmentChangeServiceCenter, container, false);
            UIRefrence();
            ClassInitialization();
            SetDefultAddress();
            BindChangeServiceCenterAdapter(new List<ServiceCenter>());
            SetChangeServiceCenterServiceCall();
            SwitchView();
            UIClickEvent();
            return _view;
        }

        private void UIRefrence()
        {
            _control = new ChangeServiceCenterControl(_view);
            _control.SetReference();
            // The set-default button starts disabled, because no row is selected yet.
            DisableButtonSetDefault();
        }

        private void ClassInitialization()
        {
            // The cast is kept so the success dialog can call ReplaceToDashboard.
            _mainActivity = ((ActivityMain)Activity);
            _mHandler = new Handler();
            _waitIndicator = new Progress(Activity);
            _viewModelChangeServiceCenter = new ViewModelChangeServiceCenter();
            // Loads the account that later supplies the postal code, current center ID and default
            // address.
            _viewModelChangeServiceCenter.SetAccountData();
            _viewModelChangeServiceCenter.OperationEvent += ViewModelChangeServiceCenter_OperationEvent;
            _viewModelInsertServicecenter = new ViewModelInsertServicecenter();
            _viewModelInsertServicecenter.OperationEvent += ViewModelInsertServicecenter_OperationEvent;
        }


        #endregion

        #region DefultService Address

        /// <summary>
        /// Sets the serivcecenter name.
        /// </summary>
        private void SetDefultAddress()
        {
            // Header shows the account's current center, not a list row, so it stays unchanged
            // when the user taps a row.
            _control.TextViewServiceCenterName.Text = _viewModelChangeServiceCenter.SetServiceCenterName();
            _control.TextViewServiceCenterAddress.Text = _viewModelChangeServiceCenter.SetDefultServiceCenterAddress();
        }

        #endregion


        #region ClickEvent

        private void UIClickEvent()
        {
            _control.ImageViewSearch.Click += ImageViewSearch_Click;
            _control.ButtonSetDefault.Click += ButtonSetDefault_Click;
            _control.LinearLayoutDirection.Click += LinearLayoutDirection_Click;
            _control.SwipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        private void LinearLayoutDirection_Click(object sender, EventArgs e)
        {
            try
            {
                LogEvent.CE_ServiceCenterDirectionTap();

                // Navigation starts 300 ms after the tap; exceptions inside the posted action
                // happen later and are caught by the inner handler, not the outer one.
                _mHandler.PostDelayed(() => {
                    try
                    { 
                    // The address goes into a google.navigation intent, which Android passes to an
                    // activity registered for that scheme.
                    var gmmIntentUri =
                           Android.Net.Uri.Parse("google.navigation:q=" + _viewModelChangeServiceCenter.SetDefultServiceCenterAddress());
                       var mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
                       StartActivity(mapIntent);

                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Info(ex.Message);
                    }
                }, 300);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }

        }

        private void ImageViewSearch_Click(object sender, EventArgs e)
        {
            AppManager.instance.hideKeyBoard((Activity));
            LogEvent.CE_ServiceCenterSearchTap();
            // Searches with whatever is in the zip field; IsCurrentLocation is false here, unlike
            // the startup request.
            GetServiceCenterServicCall(_control.EditTextZipCode.Text, false);
        }

        #endregion


        #region ChangeServiceCenter

        //CurrentLocation
        private void SetChangeServiceCenterServiceCall()
        {
            // With no account or an empty postal code, nothing is requested, the list stays empty
            // and SwitchView keeps the non-list view.
            if (_viewModelChangeServiceCenter.account != null && !string.IsNullOrEmpty(_viewModelChangeServiceCenter.account.SVCPostalCode))
            {
                GetServiceCenterServicCall(_viewModelChangeServiceCenter.account.SVCPostalCode, true);
            }
        }

        private void GetServiceCenterServicCall(string postalCode, bool IsCurrentLocation)
        {
            try
            {
                // The wait indicator stays up until ViewModelChangeServiceCenter_OperationEvent
                // dismisses it.
                _waitIndicator.Show();
                // Fixed search parameters: a distance of 50, no state filter and language 0; only
                // the postal code varies.
                var serviceCenterModel = new ChangeServiceCenterModel()
                {
                    PostalCode = postalCode,
                    Distance = 50,
                    StateCode = string.Empty,
                    IsInternalCall = false,
                    LanguageID = 0
                };
                _viewModelChangeServiceCenter.ChangeServiceAPIcall(serviceCenterModel, IsCurrentLocation);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void ViewModelChangeServiceCenter_OperationEvent(object sender, OperationEventArgs e)
        {
            try
            {
                var alertMessage = string.Empty;
                // The indicator is dismissed first so a later exception cannot leave it showing.
                _waitIndicator.Dismiss();
                ServiceCenterResponse serviceCenterResponse = _viewModelChangeServiceCenter.serviceCenterResponse;
                if (!string.IsNullOrEmpty(e.Message) && e.Result == 1)
                {
                    alertMessage = e.Message;
                }
                else
                {
                    alertMessage = e.Message;
                }
                if (!string.IsNullOrEmpty(e.Message))
                {
                    // Any non-empty message is shown whatever e.Result is; the list is still reset
                    // afterwards.
                    AppAlertDialog.ShowAlert((Android.Support.V7.App.AppCompatActivity)Activity, e.Message);
                }
                ResetListServiceCenter(serviceCenterResponse);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // In finally so the switcher matches the list even when the handler throws.
                SwitchView();
            }
        }

        private void ResetListServiceCenter(ServiceCenterResponse serviceCenterResponse)
        {
            // Any new result clears the selection, so the button is disabled until the user taps a
            // row again.
            DisableButtonSetDefault();
            if (serviceCenterResponse != null && serviceCenterResponse.ServiceCenters != null && serviceCenterResponse.ServiceCenters.Count > 0)
            {
                // A non-empty result replaces the adapter's list reference; a null or empty result
                // empties the current list instead.
                _changeServiceCenterAdapter.listServiceCenter = serviceCenterResponse.ServiceCenters;
            }
            else
            {
                _changeServiceCenterAdapter.listServiceCenter.Clear();
            }
            _changeServiceCenterAdapter.NotifyDataSetChanged();
        }

        private void SwitchView()
        {
            // Two-state switch: a non-empty list shows the RecyclerView, anything else moves back
            // to the other child. Each branch checks the current view first, so repeated calls
            // with the same list state don't flip the view.
            if (_changeServiceCenterAdapter != null && _changeServiceCenterAdapter.listServiceCenter != null && _changeServiceCenterAdapter.listServiceCenter.Count > 0)
            {
                if(_control.ViewSwitcher.CurrentView != _control.RecyclerViewServiceCenter)
                {
                    _control.ViewSwitcher.ShowNext();
                }
            }else if(_control.ViewSwitcher.CurrentView == _control.RecyclerViewServiceCenter)
            {
                _control.ViewSwitcher.ShowPrevious();
            }
        }

        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // Pull-to-refresh only stops the spinner; it makes no new request.
            if (_control.SwipeRefreshLayout.Refreshing)
            {
                _control.SwipeRefreshLayout.Refreshing = false;
            }
        }
        #endregion

        #region BindingServiceCenter

        void ChangeServiceCenterAdapter_ItemClick(object sender, ClickEventArgs e)
        {
            try
            {
                LogEvent.CE_ServiceCenterChangeTap();
                // An empty list means the tap cannot select anything, so the button is disabled.
                if (_changeServiceCenterAdapter.listServiceCenter != null && _changeServiceCenterAdapter.listServiceCenter.Count > 0)
                {
                    EnableButtonSetDefault();
                    // Exactly one row ends up selected: the one at e.Position. For example,
                    // tapping position 2 in a five-row list sets IsSelected on row 2 only and
                    // stores its name.
                    for (int i = 0; i < _changeServiceCenterAdapter.listServiceCenter.Count; i++)
                    {
                        var serviceCenter = _changeServiceCenterAdapter.listServiceCenter[i];
                        if (i == e.Position)
                        {
                            _serviceCenterName = serviceCenter.ServiceCenterName;
                            serviceCenter.IsSelected = true;
                        }
                        else
                        {
                            serviceCenter.IsSelected = false;
                        }
                        // The item is written back into the list at its own index.
                        _changeServiceCenterAdapter.listServiceCenter[i] = serviceCenter;
                    }
                    // Redraws rows so the selection state is visible.
                    _changeServiceCenterAdapter.NotifyDataSetChanged();
                }
                else
                {
                    DisableButtonSetDefault();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void BindChangeServiceCenterAdapter(List<ServiceCenter> ServiceCenterList)
        {
            try
            {
                if (!_IsLoading)
                {
                    if (_control.SwipeRefreshLayout.Refreshing)
                    {
                        _control.SwipeRefreshLayout.Refreshing = false;
                    }
                    // Layout manager, animator and divider are set each time this method runs; a
                    // new adapter is created for the given list and its item and direction events
                    // are hooked up here.
                    _control.RecyclerViewServiceCenter.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(Activity));
                    _control.RecyclerViewServiceCenter.SetItemAnimator(new Android.Support.V7.Widget.DefaultItemAnimator());
                    var divider = Activity.GetDrawable(Resource.Drawable.divider);
                    _control.RecyclerViewServiceCenter.AddItemDecoration(new DividerItemDecoration(divider));
                    _changeServiceCenterAdapter = new ChangeServiceCenterAdapter(Activity, ServiceCenterList);
                    _control.RecyclerViewServiceCenter.SetAdapter(_changeServiceCenterAdapter);
                    _changeServiceCenterAdapter.ItemClick += ChangeServiceCenterAdapter_ItemClick;
                    _changeServiceCenterAdapter.DirectionItemClick += ChangeServiceCenterAdapter_DirectionItemClick;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void ChangeServiceCenterAdapter_DirectionItemClick(object sender, ClickEventArgs e)
        {
            try
            {

                // Same delayed navigation as the header's direction tap, but it uses the address
                // of the tapped row.
                _mHandler.PostDelayed(() => {
                    try
                    { 
                    var gmmIntentUri =
                           Android.Net.Uri.Parse("google.navigation:q=" +  SetServiceCenterAddress(e.Position));
                       var mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
                       StartActivity(mapIntent);
                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Info(ex.Message);
                    }

                }, 300);
               
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Returns FullAddress at the given index, or an empty string if the list is null or empty.
        /// An index outside the list throws inside the try, so the result is also empty.
        /// </summary>
        public string SetServiceCenterAddress(int postion)
        {
            var address = string.Empty;
            try
            {
                if (_changeServiceCenterAdapter.listServiceCenter != null && _changeServiceCenterAdapter.listServiceCenter.Count > 0)
                {
                    address = _changeServiceCenterAdapter.listServiceCenter[postion].FullAddress;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return address;
        }

        #endregion


        #region DefultServiceCenterInsert

        private void ButtonSetDefault_Click(object sender, EventArgs e)
        {
            // Sends the selected row as the new default.
            SetDefultServicecenterServiceCall();
        }

        /// <summary>
        /// Returns the account's current center ID. Returns 0 when there is no account or when the
        /// ID is -1. For example, 42 gives 42 and -1 gives 0.
        /// </summary>
        private int GetPreviousServiceCenterID()
        {
            try
            {
                if (_viewModelChangeServiceCenter.account != null && _viewModelChangeServiceCenter.account.ServiceCenterID != -1)
                {
                    return _viewModelChangeServiceCenter.account.ServiceCenterID;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return 0;
        }

        private void SetDefultServicecenterServiceCall()
        {
            try
            {

                // The indicator is shown before the list is checked; it is dismissed only in the
                // insert view model's event handler.
                _waitIndicator.Show();
                if (_changeServiceCenterAdapter != null && _changeServiceCenterAdapter.listServiceCenter != null && _changeServiceCenterAdapter.listServiceCenter.Count > 0)
                {

                    // The first selected row is used; ChangeServiceCenterAdapter_ItemClick leaves
                    // at most one selected.
                    var selectedServiceCenter = _changeServiceCenterAdapter.listServiceCenter.FirstOrDefault(rc => rc.IsSelected);

                    // With no selected row, null is passed to the insert call instead of a model.
                    var insertServiceCenterModel = selectedServiceCenter != null ? new InsertServiceCenterModel()
                    {
                        PreviousServiceCenterID = GetPreviousServiceCenterID(),
                        CurrentServiceCenterID = selectedServiceCenter.ServiceCenterID,
                    } : null;

                    _viewModelInsertServicecenter.InsertServicCenterServiceCall(insertServiceCenterModel);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Result 1 shows the server message. Result 0 logs the submit event and builds the success
        /// text. Any other result only dismisses the indicator.
        /// </summary>
        private void ViewModelInsertServicecenter_OperationEvent(object sender, OperationEventArgs e)
        {
            var alertMessage = string.Empty;
            try
            {
                _waitIndicator.Dismiss();
                if (e.Result == 1)
                {
                    AppAlertDialog.ShowAlert((Android.Support.V7.App.AppCompatActivity)Activity, e.Message);
                }
                else if (e.Result == 0)
                {
                    LogEvent.CE_ServiceCenterChangeSubmitTap();
                    alertMessage = SetUpdateMaessage();
                }

                if (!string.IsNullOrEmpty(alertMessage))
                {
                    // AlertMessageOk builds the success wording itself, so only success comes here.
                    AlertMessageOk(alertMessage);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private string SetUpdateMaessage()
        {
            // Plain-text form of the success message; AlertMessageOk uses it only to test for
            // emptiness and writes its own HTML wording.
            return "Your service center has been updated to " + _serviceCenterName + ".You can find directions on the home screen.";
        }

        public void AlertMessageOk(string StrErrorMessage )
        {
            try
            {
                // Built with the fragment's Context, so the fragment must still be attached when
                // this runs.
                _alertDialog = new Android.Support.V7.App.AlertDialog.Builder(Context);
                // Not cancelable, so the only way out is Ok, which goes to the dashboard.
                _alertDialog.SetCancelable(false);
                _alertDialog.SetTitle("Fenlanex");
                if (!string.IsNullOrEmpty(StrErrorMessage))
                {
                    // The center name is rendered in bold black through HTML compact mode.
                    _alertDialog.SetMessage(Android.Support.V4.Text.HtmlCompat.FromHtml("Your service center has been updated to <font color='#000000'><b>" + _serviceCenterName + "</b></font>.You can find directions on the home screen.", Android.Support.V4.Text.HtmlCompat.FromHtmlModeCompact));
                }
                else
                {
                    // An empty message falls back to the default constant text.
                    _alertDialog.SetMessage( AppConstant.DEFUAULT_SERVICES_MESSAGE);
                }

                _alertDialog.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                  
                    // Leaving the screen after confirming a change.
                    _mainActivity.ReplaceToDashboard();                
                });
                // A dialog is not shown for a finishing activity; when it is shown, it is shown on
                // the UI thread.
                if (!Activity.IsFinishing)
                    Activity.RunOnUiThread(() =>
                    {
                        _alertDialog.Show();
                    });
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.StackTrace);
            }
        }

        #endregion


        #region SetDefaultButton

        private void DisableButtonSetDefault()
        {
            // Grey background and Enabled=false together mark the button unusable until a row is
            // tapped.
            _control.ButtonSetDefault.SetBackgroundColor(Android.Graphics.Color.ParseColor(GetString(Resource.Color.grey_box_background_color)));
            _control.ButtonSetDefault.Enabled = false;
        }

        private void EnableButtonSetDefault()
        {
            // Called only from the row tap handler, after a row has been selected.
            _control.ButtonSetDefault.SetBackgroundColor(Android.Graphics.Color.ParseColor(GetString(Resource.Color.button_enable_background_color)));
            _control.ButtonSetDefault.Enabled = true;
        }



        #endregion
    }
}

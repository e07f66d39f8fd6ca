/*
 * Builds the state behind a dashboard screen: it loads the signed-in user, account,
 * knowledge-center data and cached info tiles from a local data layer, starts remote service calls
 * through ViewModelDashboardServices, and stores each typed response when that service reports
 * back. Every completion or failure is forwarded to the view through OpeartaionEvent, carrying a
 * message, a result and a service code, so the view decides what to read next from the public
 * fields. From the loaded account it rebuilds a list of needed-action cards, using stop-sign alert
 * codes, device type, lockout status and calibration dates. It also composes calibration, lease,
 * address and summary text for display. SetDashboardData, or a Login response, must run before the
 * account-based methods, because they read the account field it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Text.RegularExpressions;
using Fenlanex;

namespace FenlaNex
{
    public class ViewModelDashboard
    {
        /// <summary>
        /// Raised for every service completion, for cached info-tile hits, for failures, and for
        /// notification-token results; ServiceNameCode tells subscribers which response field was
        /// just updated.
        /// </summary>
        public event EventHandler<DashbordOpeartaionEventArgs> OpeartaionEvent;

        /// <summary>
        /// Signed-in user record read from the local store; its UserID selects the account, and
        /// AlertCode4 reads IsOriginalLeaseReceived from it.
        /// </summary>
        public AuthenticateAppUserResponse authenticateUserResponse;
        /// <summary>
        /// This and the following Response fields are each assigned only in the service dispatcher,
        /// so they stay null until the matching service has reported back.
        /// </summary>
        public Response<DashboardResponseModel> signInAPIResponse;
        public Response<RecalInformationResponseModel> RecalInformationAPIResponse;
        public Response<CustomerLeaseResponse> CustomerleaseAPIResponse;
        public Response<RecalOrderResponseModel> RecalOrderAPIResponse;
        public Response<SertifiLeaseResponseModel> SertifiLeaseAPIResponse;
        public Response<CustomerResetLockoutResponseModel> CustomerLockoutAPIResponse;
        public Response<InfoTileResponseModel> InfoTileAPIResponse;
        public Response<LockoutFeeResponseModel> LockoutFeeAPIResponse;
        public Response<ResetLockoutWorkorderResponseModel> ResetLockoutWorkorderAPIResponse;
        public Response<CalibrationMessageResponseModel> CalibrationMessageAPIResponse;
        /// <summary>
        /// Filled by GetColdWeatherData only when an account is loaded; otherwise it keeps its
        /// previous value.
        /// </summary>
        public ColdWeatherDetailsModel ColdWeatherDetailsData;
        public Account account;
        public KnowledgeCenterResponse knowledgeCenterResponse;
        public List<DashboardActionModel> DashboardActionModels;
        public List<InfoTile> infoTileList;
        public List<DashboardNewsModel> DashboardNewslist;
        /// <summary>
        /// Cleared when info tiles are served from the local cache instead of the service.
        /// </summary>
        public bool IsDisplayColdWeatherPopUp;
        /// <summary>
        /// Set true when a calibration is due today and false when it is overdue, both inside
        /// AlertCode7.
        /// </summary>
        public bool IsGreenStatuswithActionCard;
        /// <summary>
        /// Set from outside; decides whether AlertCode7 compares calibration dates or adds a
        /// past-due card with the ORDER button.
        /// </summary>
        public bool WorkOrderAvailable;
        /// <summary>
        /// Reset to false at the start of isActionNeeded and set true by the card builders that
        /// offer a phone call.
        /// </summary>
        public bool ShowCallButton;
        public bool IsRescheduleCalibration;
        /// <summary>
        /// Single cached record of when info tiles were last fetched; it is read in
        /// SetDashboardData and checked in CheckInfoTileServiceCall.
        /// </summary>
        private InfotileDetails _infotileDetails;
        private readonly DataLayer _dataLayer;
        private ColdWeatherDetailsDB _coldWeatherDetailsDB;
        private NotificationTokenServices _notificationTokenServices;
        private CalibrationMessage _calibrationMessage;
        /// <summary>
        /// Time text of the last lease signing; CheckLeaseSignTwoMinutes parses it to hide the
        /// lease-not-signed card for two minutes afterwards.
        /// </summary>
        public string DateTimeSignLease = string.Empty;
        ViewModelDashboardServices _viewModelDashboardServices;

        /// <summary>
        /// Creating DataLayer Object
        /// </summary>
        public ViewModelDashboard()
        {
            // Runs first, so the news and action lists and the service subscription exist before
            // the data layer is created.
            InitializationClass();
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            _coldWeatherDetailsDB = new ColdWeatherDetailsDB();
            // Makes sure the info-tile cache table exists before SetDashboardData or
            // SaveInfotileDetails touch it.
            CreateInfoTileTable();
        }

        private void CreateInfoTileTable()
        {
            _dataLayer.CreateTabel<InfotileDetails>(new CreateTabel());
        }

        private void ClearInfoTileTable()
        {
            _dataLayer.ClearTable(new ClearTabel(), "InfotileDetails");
        }

        /// <summary>
        /// Replaces the cache record: the table is emptied first, so the single-row fetch in
        /// SetDashboardData always reads the newest entry; errors are only written to the console.
        /// </summary>
        public void SaveInfotileDetails(bool IsInfotileCall, DateTime time)
        {
            try
            {
                ClearInfoTileTable();
                var infotileDetails = new InfotileDetails { IsServiceCalled = IsInfotileCall, InfotileServiceTime = time };
                _dataLayer.Save<InfotileDetails>(new Save<InfotileDetails>(infotileDetails));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
        }

        private void InitializationClass()
        {
            DashboardNewslist = new List<DashboardNewsModel>();
            DashboardActionModels = new List<DashboardActionModel>();
            _viewModelDashboardServices = new ViewModelDashboardServices();
            _viewModelDashboardServices.OpeartaionEvent += ViewModelDashboardServices_OpeartaionEvent;
        }

        /// <summary>
        /// Reloads all local state in order: user, account for that user, knowledge center,
        /// info-tile cache record, and stored tiles; an exception stops the remaining loads and is
        /// only logged.
        /// </summary>
        public void SetDashboardData()
        {
            try
            {
                string query = GetSelectQueryString.GetQuery("UserInfo");
                authenticateUserResponse = _dataLayer.FetchSingle<AuthenticateAppUserResponse>(new Fetch(query));
                // The account is looked up only when a stored user with an ID exists; otherwise
                // account keeps its previous value.
                if (authenticateUserResponse != null && authenticateUserResponse.UserID != null)
                {
                    account = AccountData.Instance.SetAccount(authenticateUserResponse.UserID);
                }

                string kquery = GetSelectQueryString.GetQuery("KnowledgeCenter");
                knowledgeCenterResponse = _dataLayer.FetchSingle<KnowledgeCenterResponse>(new Fetch(kquery));

                string kQueryInfotile = GetSelectQueryString.GetQuery("InfotileDetails");
                _infotileDetails = _dataLayer.FetchSingle<InfotileDetails>(new Fetch(kQueryInfotile));

                string kQueryInfotileList = GetSelectQueryString.GetQuery("infotile");
                // This stored list lets FillNewsData build news items without a network call when
                // the cache is still valid.
                infoTileList = _dataLayer.Fetch<InfoTile>(new Fetch(kQueryInfotileList));
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Check if user is Active user based on user status
        /// </summary>
        /// <returns></returns>
        public bool IsActiveUser()
        {
            try
            {
                if (account != null)
                {
                    if (account.CustomerStatusCode != 503)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// Loads cold-weather details for the current customer and message ID; nothing happens
        /// without an account.
        /// </summary>
        public void GetColdWeatherData()
        {
            if (account != null)
            {
                ColdWeatherDetailsData = _coldWeatherDetailsDB.GetColdWeatherDetailsbyCustomerID(account.CustomerID, account.MessageID);
            }
        }

        /// <summary>
        /// Forwards straight to the service layer with no try/catch, so exceptions reach the caller
        /// instead of the event.
        /// </summary>
        public void CallDashboardAsync(LoginModel loginModel)
        {
            _viewModelDashboardServices.CallDashboardAsync(loginModel);
        }

        /// <summary>
        /// This and the following service wrappers turn a synchronous exception into an event with
        /// result 2 and service code -1; the real outcome arrives later through the dispatcher.
        /// </summary>
        public void SetCustomerLeaseServiceCallAsync()
        {
            try
            {
                _viewModelDashboardServices.SetCustomerLeaseServiceCallAsync();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        public void RecallInformationServicCallAsync()
        {
            try
            {
                _viewModelDashboardServices.RecallInformationServicCallAsync();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        public void RecalOrderServiceCallAsync()
        {
            try
            {
                _viewModelDashboardServices.RecalOrderServiceCallAsync();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                SetViewModelEventArg(string.Empty, 2, -1);
            }

        }

        public void ViewSignServiceCallAsync()
        {
            try
            {
                _viewModelDashboardServices.ViewSignServiceCallAsync();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        /// <summary>
        /// Uses the cached tiles only when a cache record exists, it marks the service as called,
        /// and the current time has not passed the stored expiry. Example: tiles fetched at 09:00
        /// set the expiry to 09:00 the next day, so a check at 18:00 reuses the cache, while a
        /// check the next day at 10:00 calls the service.
        /// </summary>
        public void CheckInfoTileServiceCall()
        {
            try
            {
                if (_infotileDetails != null)
                {
                    if (!_infotileDetails.IsServiceCalled || DateTime.Now > _infotileDetails.InfotileServiceTime)
                    {
                        InfoTilesServiceCallAsync();
                    }
                    else
                    {
                        // On the cache path, news is rebuilt from the tiles loaded by
                        // SetDashboardData, and an INFO_TILES event with result 0 is raised just
                        // as a real service reply would be.
                        FillNewsData();
                        IsDisplayColdWeatherPopUp = false;
                        SetViewModelEventArg(string.Empty, 0, (int)APIConstant.INFO_TILES);
                    }
                }
                else
                {
                    InfoTilesServiceCallAsync();
                }
            }
            catch (Exception)
            {
                // Any failure, including one raised while building news, is reported with result 2
                // and code -1.
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        public void InfoTilesServiceCallAsync()
        {
            try
            {
                _viewModelDashboardServices.InfoTilesServiceCallAsync();
            }
            catch (Exception)
            {
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        public void LockoutFeeServiceCallAsync()
        {
            try
            {
                _viewModelDashboardServices.LockoutFeeServiceCallAsync();
            }
            catch (Exception)
            {
                SetViewModelEventArg(string.Empty, 2, -1);
            }

        }

        public void ResetLockoutWorkorderServiceCallAsync()
        {
            try
            {
                _viewModelDashboardServices.ResetLockoutWorkorderServiceCallAsync();
            }
            catch (Exception)
            {
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        public void LockoutServiceCallAsync()
        {
            try
            {
                _viewModelDashboardServices.LockoutServiceCallAsync();
            }
            catch (Exception)
            {
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        /// <summary>
        /// Builds the calibration request from the recall-information response when its DATA is
        /// present, and otherwise from null; if an exception is thrown, for example because
        /// RecalInformationAPIResponse itself is null, null is returned.
        /// </summary>
        private CalibrationMessageModel GetCalibrationMessageModel()
        {
            try
            {
                if (RecalInformationAPIResponse.DATA != null)
                {
                    _calibrationMessage = new CalibrationMessage(RecalInformationAPIResponse.DATA);
                    _calibrationMessage.SetCalibrationMessageRequestModel();
                    return _calibrationMessage.calibrationMessageModel;
                }
                else
                {
                    _calibrationMessage = new CalibrationMessage(null);
                    _calibrationMessage.SetCalibrationMessageRequestModel();
                    return _calibrationMessage.calibrationMessageModel;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Depends on RecalInformationAPIResponse having been filled first, since the request model
        /// is derived from it.
        /// </summary>
        public void CalibrationMessageServiceCallAsync()
        {
            try
            {
                _viewModelDashboardServices.CalibrationMessageServiceCall(GetCalibrationMessageModel());
            }
            catch (Exception)
            {
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        /// <summary>
        /// Creates a new token service on each call and subscribes to it, so its result comes back
        /// through OpeartaionEvent with the FcmNotificationToken code.
        /// </summary>
        public async Task StartServiceRegisterTokenAsync(NotificationTokenModel notificationToken)
        {
            _notificationTokenServices = new NotificationTokenServices();
            _notificationTokenServices.ServiceEvent += NotificationTokenServices_ServiceEvent;
            await _notificationTokenServices.PostNotificationToken(notificationToken, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// Routes each service reply by its code into the matching typed response field, and then
        /// forwards the same message, result and code to the view. If a cast throws, the exception
        /// is only logged and no event is raised.
        /// </summary>
        void ViewModelDashboardServices_OpeartaionEvent(object sender, DashbordServiceOpeartaionEventArgs e)
        {
            try
            {
                switch (e.ServiceNameCode)
                {
                    case (int)APIConstant.Login:
                        {
                            // A Login reply also reloads local user, account and tile data, and
                            // then stores cold-weather details for the new account.
                            signInAPIResponse = (Response<DashboardResponseModel>)e.ServiceResponse;
                            SetDashboardData();
                            SaveAndUpdateColdWeatherDetails();
                            break;
                        }
                    case (int)APIConstant.CUSTOMER_LEASE:
                        {
                            CustomerleaseAPIResponse = (Response<CustomerLeaseResponse>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.INFO_TILES:
                        {
                            InfoTileAPIResponse = (Response<InfoTileResponseModel>)e.ServiceResponse;
                            // A tile reply replaces the tiles and refreshes the cache time before
                            // the view is notified.
                            BindInfoTile();
                            break;
                        }
                    case (int)APIConstant.RECAL_INFORMATION:
                        {
                            RecalInformationAPIResponse = (Response<RecalInformationResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.RECAL_ORDER:
                        {
                            RecalOrderAPIResponse = (Response<RecalOrderResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.GET_TOKEN_SERTIFI:
                        {
                            SertifiLeaseAPIResponse = (Response<SertifiLeaseResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.CUSTOMER_LOCKOUT:
                        {
                            CustomerLockoutAPIResponse = (Response<CustomerResetLockoutResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.LOCKOUT_FEE:
                        {
                            LockoutFeeAPIResponse = (Response<LockoutFeeResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.RESET_LOCKOUT_WORKORDER:
                        {
                            ResetLockoutWorkorderAPIResponse = (Response<ResetLockoutWorkorderResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.CALIBRATION_MESSAGE:
                        {
                            CalibrationMessageAPIResponse = (Response<CalibrationMessageResponseModel>)e.ServiceResponse;
                            break;
                        }
                }
                SetViewModelEventArg(e.Message, e.Result, e.ServiceNameCode);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Saves or updates cold-weather details only when the account has both a seasonal title
        /// and seasonal text.
        /// </summary>
        public void SaveAndUpdateColdWeatherDetails()
        {
            try
            {
                if (account != null && !string.IsNullOrEmpty(account.SeasonalTitle) &&
                    !string.IsNullOrEmpty(account.SeasonalText))
                {

                    _coldWeatherDetailsDB.SaveAndUpdateColdWeatherDetails(
                        account.MessageID, account.CustomerID);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Gives the calibration text from the last calibration-message response, or an empty
        /// string when the response, its data or its text is missing.
        /// </summary>
        public string CalibrationMessage
        {
            get
            {
                if (CalibrationMessageAPIResponse != null && CalibrationMessageAPIResponse.DATA != null && !string.IsNullOrEmpty(CalibrationMessageAPIResponse.DATA.CalibrationMessage))
                {
                    return CalibrationMessageAPIResponse.DATA.CalibrationMessage;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true when at least one received lease exists
        /// </summary>
        /// <returns></returns>
        public bool LeaseOptionVisibility()
        {
            // Returns true only when the lease list holds at least one lease with IsLeaseReceived
            // set; sorting by begin date does not change the result.
            if (CustomerleaseAPIResponse != null && CustomerleaseAPIResponse.DATA.CustomerLeaseList.Count > 0)
            {
                List<CustomerLease> customerLease = CustomerleaseAPIResponse.DATA.CustomerLeaseList.OrderByDescending(x => x.LeaseBeginDate).Where(rc => rc.IsLeaseReceived).ToList();
                if (customerLease != null && customerLease.Count > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Only a non-empty tile list from the service replaces infoTileList and marks the cache
        /// valid for 24 hours; otherwise the previously loaded tiles stay, and news is rebuilt in
        /// either case.
        /// </summary>
        void BindInfoTile()
        {
            if (InfoTileAPIResponse != null && InfoTileAPIResponse.DATA != null)
            {
                if (InfoTileAPIResponse.DATA.infoTiles != null)
                {
                    if (InfoTileAPIResponse.DATA.infoTiles.Count > 0)
                    {
                        infoTileList = InfoTileAPIResponse.DATA.infoTiles;
                        SaveInfotileDetails(true, DateTime.Now.AddHours(24));
                    }
                }
            }
            FillNewsData();
        }

        /// <summary>
        /// Rebuilds the news list from scratch, mapping each tile's Description to Title and
        /// copying its URL and image path.
        /// </summary>
        void FillNewsData()
        {
            try
            {
                DashboardNewslist.Clear();

                if (infoTileList != null && infoTileList.Count > 0)
                {
                    foreach (var item in infoTileList)
                    {
                        var newsobject = new DashboardNewsModel();
                        newsobject.Title = item.Description;
                        newsobject.URL = item.URL;
                        newsobject.ImagePath = item.ImagePath;
                        DashboardNewslist.Add(newsobject);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when an account is loaded and its DeviceType equals the Legacy value.
        /// </summary>
        public bool IsDeviceTypeLegacy()
        {
            if (account != null)
            {
                if (account.DeviceType == (int)AppConstant.DeviceType.Legacy)
                {
                    return true;
                }
            }
            return false;
        }
        #region NeedAction

        /// <summary>
        /// Rebuilds the action cards from the current account and returns whether any were added. A
        /// Pending status adds the schedule-installation card even for pre-install accounts; every
        /// other card is considered only when the account is not pre-install.
        /// </summary>
        public bool isActionNeeded()
        {
            DashboardActionModels.Clear();
            bool flag = false;
            ShowCallButton = false;
            if (account != null)
            {
                if (account.CustomerStatus == "Pending")
                {
                    AddScheduleInstallation();
                }
                if (!account.IsPreInstall)
                {
                    if (!String.IsNullOrEmpty(account.StopSignAlertsCode))
                    {
                        // Codes must match exactly after splitting on commas. For example, "2,6"
                        // adds the payment-overdue and overdue-equipment cards and sets
                        // ShowCallButton, while "2, 6" matches only "2" because of the space.
                        string[] StopSignAlertsCode = account.StopSignAlertsCode.Split(',');
                        if (StopSignAlertsCode != null && StopSignAlertsCode.Length > 0)
                        {

                            foreach (var item in StopSignAlertsCode)
                            {
                                switch (item)
                                {
                                    case "2":
                                        AddPaymentOverDue();
                                        break;
                                    case "3":
                                        AlertCode3();
                                        break;
                                    case "4":
                                        AlertCode4();
                                        break;
                                    case "6":
                                        AddOverdueEquipment();
                                        break;
                                    case "7":
                                        AlertCode7();
                                        break;
                                }
                            }
                        }
                    }

                    // Legacy devices only check for an existing legacy lockout, whereas other
                    // devices choose a card from ResetLockoutStatus; statuses not listed add
                    // nothing.
                    if (account.DeviceType == (int)AppConstant.DeviceType.Legacy)
                    {
                        if (account.IsLegacyLockoutExists)
                        {
                            AddResetInProgressForLegacyDevice();
                        }
                    }
                    else
                    {
                        switch (account.ResetLockoutStatus)
                        {
                            case (int)AppConstant.ResetLockoutStatus.CustomerNotInLockout:
                                break;
                            case (int)AppConstant.ResetLockoutStatus.InLockout:
                                AddResetLockout();
                                break;
                            case (int)AppConstant.ResetLockoutStatus.Pending:
                                AddResetInProgress();
                                break;
                            case (int)AppConstant.ResetLockoutStatus.ConnectedToDevice:
                                break;
                            case (int)AppConstant.ResetLockoutStatus.Cancelled:
                                AddLockoutResetFailed();
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            if (DashboardActionModels.Count > 0)
                flag = true;
            else
                flag = false;

            return flag;
        }

        /// <summary>
        /// The lease-not-signed card is held back for two minutes after a recorded signing.
        /// </summary>
        void AlertCode3()
        {
            if (CheckLeaseSignTwoMinutes())
                AddLeaseNotSigned();
        }

        /// <summary>
        /// Adds the lease-expired card only for Active or Terminated accounts that are not
        /// voluntary, whose original lease was received, that do not also carry alert code 3, and
        /// whose RegulatoryState is not "CO".
        /// </summary>
        void AlertCode4()
        {
            if (account != null)
            {
                var arr = account.StopSignAlertsCode.Split(',');

                if (account.CustomerStatus == "Active"
                    || account.CustomerStatus == "Terminated")
                {
                    if (!account.IsVoluntary && authenticateUserResponse.IsOriginalLeaseReceived && !arr.Contains("3") && account.RegulatoryState != "CO")
                        AddLeaseExpired();
                }
            }
        }

        /// <summary>
        /// With a work order available, a calibration date of today adds the complete-calibration
        /// card, and a past date adds the reschedule card; a future date or a MinValue date adds
        /// nothing. Without a work order, any account that is not Pending gets the past-due card
        /// with the ORDER button.
        /// </summary>
        void AlertCode7()
        {
            if (account != null)
            {
                if (WorkOrderAvailable)
                {
                    if (account != null)
                    {
                        if (account.NextCalibrationDate != null
                            && account.NextCalibrationDate.Date != DateTime.MinValue.Date)
                        {
                            DateTime currentDate = DateTime.Now;
                            DateTime nextCalibrationDate = account.NextCalibrationDate;
                            if (currentDate.Date == nextCalibrationDate.Date)
                            {
                                AddCompleteCalibration();
                                IsGreenStatuswithActionCard = true;
                            }
                            else if (currentDate.Date > nextCalibrationDate.Date)
                            {
                                IsRescheduleCalibration = true;
                                IsGreenStatuswithActionCard = false;
                                AddRescheduleCalibration();
                            }
                        }
                    }
                }
                else
                {
                    if (!account.CustomerStatus.Equals("Pending", StringComparison.CurrentCultureIgnoreCase))
                        AddCalibrationPastDue(AppConstant.NeedActionButtons.ORDER);
                }
            }
        }

        /// <summary>
        /// Returns true when there is no account or the account is pre-install; otherwise it adds
        /// one card and returns whether a work order is available.
        /// </summary>
        public bool IsActionNeedWithWorkOrderAvailable()
        {
            if (account != null && !account.IsPreInstall)
            {
                if (WorkOrderAvailable)
                {
                    AddCompleteCalibration();
                    return true;
                }
                else
                {
                    AddOrderCalibration();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when today falls within the window from DaysBeforeNextCal days before the
        /// next calibration date up to that date. Example: next date the 10th and DaysBeforeNextCal
        /// 5 gives a window from the 5th to the 10th.
        /// </summary>
        public bool CheckIfCalibrationIsPossible()
        {
            try
            {
                if (account != null && IsActiveUser())
                {
                    // The date is captured before SetDashboardData reloads the account, so the
                    // window end comes from the earlier account, while DaysBeforeNextCal is read
                    // after the reload.
                    DateTime nextCalibrationDate = account.NextCalibrationDate.Date;
                    if (nextCalibrationDate != DateTime.MinValue)
                    {
                        DateTime calibrationbeginnigDT = DateTime.MinValue;
                        SetDashboardData();
                        if (account != null)
                        {
                            calibrationbeginnigDT = nextCalibrationDate.AddDays(-account.DaysBeforeNextCal);
                        }

                        if ((DateTime.Now.Date >= calibrationbeginnigDT.Date) && (DateTime.Now.Date <= nextCalibrationDate.Date))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns a new empty list on each call, separate from DashboardActionModels.
        /// </summary>
        public List<DashboardActionModel> GetActionList()
        {
            return new List<DashboardActionModel>();
        }

        /// <summary>
        /// Returns a new empty list on each call, separate from DashboardNewslist.
        /// </summary>
        public List<DashboardNewsModel> GetNewsList()
        {
            return new List<DashboardNewsModel>();
        }

        public bool isPasswordChanged()
        {
            return false;
        }

        /// <summary>
        /// Removes only the first card whose name matches the reset-in-progress text.
        /// </summary>
        public void RemoveLockoutInProgress()
        {
            DashboardActionModel dashboardActionModel = DashboardActionModels.Find(i => i.ActionName == AppConstant.NeedAction.NEEDACTION_RESET_IN_PROGRESS);
            if (dashboardActionModel != null)
                DashboardActionModels.Remove(dashboardActionModel);
        }

        /// <summary>
        /// Removes only the first card whose name matches the order-calibration text.
        /// </summary>
        public void RemoveOrderCalibration()
        {
            DashboardActionModel dashboardActionModel = DashboardActionModels.Find(i => i.ActionName == AppConstant.NeedAction.NEEDACTION_ORDER_CALIBERATION);
            if (dashboardActionModel != null)
                DashboardActionModels.Remove(dashboardActionModel);
        }
        /// <summary>
        /// Card builders append to the list without checking for duplicates; several also require
        /// the account to be active under IsActiveUser.
        /// </summary>
        void AddPaymentOverDue()
        {
            if (account != null && !account.IsPreInstall)
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.PaymentOverDue,
                    ActionName = AppConstant.NeedAction.NEEDACTION_PAYMENT_OVERDUE,
                    Action = AppConstant.NeedActionButtons.PAY
                });
            }
        }

        void AddLeaseNotSigned()
        {
            DashboardActionModels.Add(new DashboardActionModel()
            {
                Id = (int)AppConstant.ActionType.LeaseNotSigned,
                ActionName = AppConstant.NeedAction.NEEDACTION_LEASE_NOT_SIGNED,
                Action = AppConstant.NeedActionButtons.SIGN
            });
        }

        void AddResetLockout()
        {
            if (account != null && !account.IsPreInstall && IsActiveUser())
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.ResetLockout,
                    ActionName = AppConstant.NeedAction.NEEDACTION_RESET_LOCKOUT,
                    Action = AppConstant.NeedActionButtons.RESET
                });
            }
        }

        void AddOrderCalibration()
        {
            if (account != null && !account.IsPreInstall && IsActiveUser())
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.OrderCalibration,
                    ActionName = AppConstant.NeedAction.NEEDACTION_ORDER_CALIBERATION,
                    Action = AppConstant.NeedActionButtons.ORDER
                });
            }
        }

        public void AddRescheduleCalibration()
        {
            if (account != null && !account.IsPreInstall && IsActiveUser())
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.RescheduleCalibration,
                    ActionName = AppConstant.NeedAction.NEEDACTION_CALIBRATION_PAST_DUE,
                    Action = AppConstant.NeedActionButtons.REVIEW
                });
                ShowCallButton = true;
            }
        }

        /// <summary>
        /// Appends the next calibration date to the card name; GetActionString later strips a date
        /// of this shape from the summary.
        /// </summary>
        public void AddCompleteCalibration()
        {
            if (account != null && !account.IsPreInstall && IsActiveUser())
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.CompleteCalibration,
                    ActionName = AppConstant.NeedAction.NEEDACTION_COMPLETE_CALIBRATION + account.NextCalibrationDate.ToString(AppConstant.DATEFORMAT_MMDDYYYY),
                    Action = AppConstant.NeedActionButtons.CALL
                });
                ShowCallButton = true;

            }
        }

        void AddCalibrationPastDue(string action)
        {
            if (account != null && !account.IsPreInstall && IsActiveUser())
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.CalibrationPastDue,
                    ActionName = AppConstant.NeedAction.NEEDACTION_CALIBRATION_PAST_DUE,
                    Action = action
                });
            }
        }

        public void AddResetInProgress()
        {
            if (account != null && !account.IsPreInstall)
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.ResetInProgress,
                    ActionName = AppConstant.NeedAction.NEEDACTION_RESET_IN_PROGRESS,
                    Action = AppConstant.NeedActionButtons.REFRESH
                });
            }
        }

        public void AddResetInProgressForLegacyDevice()
        {
            if (account != null && !account.IsPreInstall)
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.ResetInProgressForLegacyDevice,
                    ActionName = AppConstant.NeedAction.NEEDACTION_SCHEDULE_YOUR_RESET_LOCKOUT,
                    Action = AppConstant.NeedActionButtons.SCHEDULE
                });
                ShowCallButton = true;
            }

        }

        public void AddLockoutResetFailed()
        {
            if (account != null && !account.IsPreInstall)
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.LockoutResetFailed,
                    ActionName = AppConstant.NeedAction.NEEDACTION_RESET_FAILED,
                    Action = AppConstant.NeedActionButtons.SUPPORT
                });
                ShowCallButton = true;
            }

        }

        public void AddLeaseExpired()
        {
            if (account != null && !account.IsPreInstall)
            {
                DashboardActionModels.Add(new DashboardActionModel()
                {
                    Id = (int)AppConstant.ActionType.LeaseExpired,
                    ActionName = AppConstant.NeedAction.NEEDACTION_LEASE_EXPIRED,
                    Action = AppConstant.NeedActionButtons.EXTEND
                });
            }
        }

        public void AddScheduleInstallation()
        {
            DashboardActionModels.Add(new DashboardActionModel()
            {
                Id = (int)AppConstant.ActionType.ScheduleInstallation,
                ActionName = AppConstant.NeedAction.NEEDACTION_SCHEDULE_INSTALLATION,
                Action = AppConstant.NeedActionButtons.SCHEDULE
            });
            ShowCallButton = true;
        }

        public void AddOverdueEquipment()
        {
            DashboardActionModels.Add(new DashboardActionModel()
            {
                Id = (int)AppConstant.ActionType.OverdueEquipment,
                ActionName = AppConstant.NeedAction.NEEDACTION_OVERDUE_EQUIPMENT,
                Action = AppConstant.NeedActionButtons.SUPPORT
            });
            ShowCallButton = true;
        }

        #endregion

        #region EventHandlingMethod

        /// <summary>
        /// Forwards the token-service result with the FcmNotificationToken code, so the view can
        /// tell it apart from dashboard service replies.
        /// </summary>
        private void NotificationTokenServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.FcmNotificationToken);
        }
        #endregion

        /// <summary>
        /// The event is invoked directly, so a handler must be attached before any service reply or
        /// failure path reaches here.
        /// </summary>
        private void SetViewModelEventArg(string message, int result, int serviceNameCode)
        {
            var arg = new DashbordOpeartaionEventArgs();
            arg.Message = message;
            arg.Result = result;
            arg.ServiceNameCode = serviceNameCode;
            OpeartaionEvent(this, arg);
        }

        /// <summary>
        /// Tests the raw alert-code text for the character 6 and returns the overdue-equipment
        /// notice, or null when it is absent or there is no account.
        /// </summary>
        public string CheckOtherCodeExist()
        {
            if (account != null && account.StopSignAlertsCode != null && account.StopSignAlertsCode.Contains("6"))
            {
                return "Your account has overdue equipment. Please return to avoid additional late fees.";
            }
            return null;
        }

        /// <summary>
        /// Needs a service-center name. It removes the restart sentence, shortens " to the service
        /// center." to ".", and appends a sentence naming the center in bold; otherwise it returns
        /// an empty string.
        /// </summary>
        public string CalibrationDaysAndMessage()
        {
            if (account != null && !String.IsNullOrEmpty(account.SVCName))
            {
                string CalibrationMessage = this.CalibrationMessage.Replace("Your vehicle will only start again once the calibration has been completed. ", "");
                string finalCalibrationMessage = CalibrationMessage;
                if (CalibrationMessage.Contains(" to the service center."))
                {
                    finalCalibrationMessage = CalibrationMessage.Replace(" to the service center.", ".");
                }
                finalCalibrationMessage = finalCalibrationMessage + " Clicking on the link below will call your default service center,<b> " + account.SVCName + "</b>, so that you can speak with them about completing your calibration.";
                return finalCalibrationMessage;
            }
            return string.Empty;
        }

        /// <summary>
        /// This method will returns the calibration messag that is need to displayed on Action needed view
        /// </summary>
        /// <returns></returns>
        public string GetReScheduleCalibrationMessage()
        {
            if (account != null)
            {
                if (!String.IsNullOrEmpty(account.SVCName))
                {
                    string reschedulecalibrationmessgae = "<p align='center'>Calibration are brief 5 &ndash; 10 minutes appointments where your local service center checks the equipment to ensure everything is working properly.</p> \r\n                         <p align ='center'> &nbsp;</p>\r\n                         <p align ='center'>Your calibration date was <strong>XX/XX </strong> and you are required to complete you calibration service every<strong> XX</strong> &nbsp;days. Your handheld will display a<strong> X </strong>day count down alerting you when the calibration is due. \r\n                         <strong> Since your calibration was not completed on time, your equipment is locked out. This means your vehicle will not start.</strong></p>\r\n                         <p align ='center'> &nbsp;</p>\r\n                         <p align ='center'> You may call your service center and request a mobile service appointment, or you may tow the vehicle.</p>";
                    // Replacements run from longest to shortest placeholder: "XX/XX" takes the
                    // MM/dd date, "XX" takes the calibration days, and "X" takes
                    // DaysBeforeNextCal. Replacing "X" first would break the two longer
                    // placeholders.
                    return reschedulecalibrationmessgae.Replace("XX/XX", account.NextCalibrationDate.ToString("MM/dd")).Replace("XX", CheckCalibrationDays(account.FirstCalibration, account.SecondCalibration)).Replace("X", account.DaysBeforeNextCal.ToString());
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the message with the service-center name appended, or an empty string when no
        /// name is available.
        /// </summary>
        public string GetCompleteCalibrationMessage()
        {
            string completeCalibration = "Your calibration is ready to be completed. You can go to any Fenlanex service center to have the device calibrated. It is recommended that you call ahead to let the service center know you will be coming in. Clicking on the link below will call your default service center, ";
            if (account != null && !String.IsNullOrEmpty(account.SVCName))
            {
                completeCalibration = completeCalibration + account.SVCName + ", so that you can speak with them about completing your calibration. ";
                return completeCalibration;
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins both values with " and " only when both are non-empty and differ by an exact,
        /// case-sensitive comparison; otherwise it returns FirstCalibration, which may be null or
        /// empty.
        /// </summary>
        private string CheckCalibrationDays(string FirstCalibration, string SecondCalibration)
        {
            string calibrationDays;
            if (!String.IsNullOrEmpty(FirstCalibration) && !String.IsNullOrEmpty(SecondCalibration) && FirstCalibration != SecondCalibration)
            {
                calibrationDays = FirstCalibration + " and " + SecondCalibration;
            }
            else
            {
                calibrationDays = FirstCalibration;
            }
            return calibrationDays;
        }

        /// <summary>
        /// Returns the minutes component of the time left in the 15 minutes after the reset time.
        /// Example: reset at 10:00 and now 10:07:30 leaves 7:30, so "7". It returns null when the
        /// input is empty, the window has passed, or parsing fails.
        /// </summary>
        public string IsWithinFifteenMinutes(string ResetLockoutTime)
        {
            try
            {
                if (!String.IsNullOrEmpty(ResetLockoutTime))
                {
                    DateTime resetTime = DateTime.Parse(ResetLockoutTime).AddMinutes(15);
                    DateTime current = DateTime.Now;
                    if (resetTime > current)
                    {
                        TimeSpan ts = resetTime.Subtract(current);
                        System.Console.WriteLine("Time Difference (minutes): " + ts.Minutes.ToString());
                        return ts.Minutes.ToString();
                    }

                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Returns false only within two minutes after the recorded signing time. Example: signed
        /// at 10:00 gives false at 10:01 and true at 10:03. Empty or unparsable text gives true.
        /// </summary>
        public bool CheckLeaseSignTwoMinutes()
        {
            try
            {
                if (!String.IsNullOrEmpty(DateTimeSignLease))
                {
                    DateTime signLeaseTime = DateTime.Parse(DateTimeSignLease).AddMinutes(2);

                    DateTime current = DateTime.Now;
                    if (signLeaseTime > current)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
                return true;
            }
            return true;
        }

        /// <summary>
        /// This Method returns the type of actionmodel it should display
        /// </summary>
        /// <returns></returns>
        public int CheckLegacyLockoutFlow()
        {
            if (DashboardActionModels.Find(x => x.Id == (int)AppConstant.ActionType.CompleteCalibration || x.Id == (int)AppConstant.ActionType.RescheduleCalibration) != null)
            {
                return 1;
            }
            else if (DashboardActionModels.Find(x => x.Id == (int)AppConstant.ActionType.ResetInProgressForLegacyDevice) != null)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Joins the present service-center address parts in the form line1+ line2+city+, state+
        /// postal for a map query; empty parts are skipped along with their separators, and account
        /// must be loaded.
        /// </summary>
        public string GetMapQueryAddress()
        {
            StringBuilder queryBuilder = new StringBuilder();
            if (!String.IsNullOrEmpty(account.SVCAddressLine1))
            {
                queryBuilder.Append(account.SVCAddressLine1 + "+");
            }
            if (!String.IsNullOrEmpty(account.SVCAddressLine2))
            {
                queryBuilder.Append(" " + account.SVCAddressLine2 + "+");
            }
            if (!String.IsNullOrEmpty(account.SVCCity))
            {
                queryBuilder.Append(account.SVCCity + "+");
            }
            if (!String.IsNullOrEmpty(account.SVCStateCode))
            {
                queryBuilder.Append(", " + account.SVCStateCode + "+");
            }
            if (!String.IsNullOrEmpty(account.SVCPostalCode))
            {
                queryBuilder.Append(" " + account.SVCPostalCode);
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Two different period values, compared ignoring case, give "X or Y days" plus a
        /// lease-duration note. A single value gives "X days". An empty FirstCalibration leaves
        /// only the opening phrase.
        /// </summary>
        public string GetCalibrationDays()
        {
            StringBuilder defaultMessage = new StringBuilder("You are required to complete your calibration service every ");
            string calibrationDays = string.Empty;
            if (!String.IsNullOrEmpty(account.FirstCalibration) && !String.IsNullOrEmpty(account.SecondCalibration) && !account.FirstCalibration.Equals(account.SecondCalibration, StringComparison.InvariantCultureIgnoreCase))
            {
                calibrationDays = account.FirstCalibration + " or " + account.SecondCalibration + " days, ";
                defaultMessage.Append(calibrationDays);
                defaultMessage.Append("depending on your lease duration. Be sure to use the home screen for reminders of your next calibration.");
            }
            else if (!String.IsNullOrEmpty(account.FirstCalibration))
            {
                calibrationDays = account.FirstCalibration + " days, ";
                defaultMessage.Append(calibrationDays);
                defaultMessage.Append("Be sure to use the home screen for reminders of your next calibration.");
            }

            return defaultMessage.ToString();
        }

        /// <summary>
        /// Numbers each card name as "1. name, ", trims the trailing space and comma, and cuts
        /// results of 36 or more characters to their first 35.
        /// </summary>
        public string GetActionString()
        {
            if (DashboardActionModels != null && DashboardActionModels.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < DashboardActionModels.Count; i++)
                {
                    builder.Append((i + 1).ToString() + ". " + DashboardActionModels[i].ActionName + ", ");
                }
                string actionString = builder.ToString().Trim().TrimEnd(',');
                if (actionString.Length >= 36)
                {
                    actionString = actionString.Substring(0, 35);
                }
                // Removes a space followed by a one- or two-digit, slash, one- or two-digit,
                // slash, one- or two-digit group, which drops the date added by
                // AddCompleteCalibration from the summary.
                return Regex.Replace(actionString, "\\ \\d{1,2}\\/\\d{1,2}\\/\\d{1,2}", string.Empty);
            }
            return string.Empty;
        }
    }
}

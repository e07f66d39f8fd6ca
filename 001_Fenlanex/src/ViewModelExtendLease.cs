/*
 * Drives a lease extension: it loads the account and lease list from local storage, works out a
 * new end date for a chosen number of months, and posts extend-lease, profile and Sertifi
 * requests. Each post starts without being awaited; the service's ServiceEvent handler stores that
 * service's ApiResponse in a public field and then signals OperationEvent through EventInvoke with
 * an APIConstant code, so subscribers read the field after the event. SetAccountData has to run
 * first, because the end-date calculation reads the lease list and the profile and Sertifi
 * requests do nothing while Account is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fenlanex;

namespace FenlaNex
{
	public class ViewModelExtendLease
	{
        private ExtendLeaseServices _extendLeaseServices;

        private readonly SertifiLeaseServices _sertifiLeaseServices;

        private ProfileServices _profileServices;
        
	

		/// <summary>
		/// Filled by SetAccountData from LeaseDB; null until then.
		/// </summary>
		public List<CustomerLease> CustomerLeaseListResponse;
		public Response<SertifiLeaseResponseModel> SertifiLeaseAPIResponse;
        public Response<ExtendLeaseResponseModel> ExtendLeaseAPIResponse;
      public Response<ProfileResponseModel> ProfileAPIResponse;
     public event EventHandler<DashbordOpeartaionEventArgs> OperationEvent;
        public Account Account = null;
        /// <summary>
        /// Set by GetNewExtendedLeaseEndDate to the number of months actually applied, which can
        /// exceed the requested count.
        /// </summary>
        public int MonthValue = 0;

        public ViewModelExtendLease()
		{       _extendLeaseServices = new ExtendLeaseServices();
                _extendLeaseServices.ServiceEvent += ExtendLeaseServices_ServiceEvent;
                _profileServices = new ProfileServices();

            _profileServices.ServiceEvent += ProfileServices_ServiceEvent;

            _sertifiLeaseServices = new SertifiLeaseServices();

            _sertifiLeaseServices.ServiceEvent += SertifiLeaseServices_ServiceEvent;
             
			
		}

        public void SetAccountData()
        {
            AccountDB accountDB = new AccountDB();
            Account = accountDB.Account;

            LeaseDB leaseDB = new LeaseDB();
            CustomerLeaseListResponse = leaseDB.CustomerLeases;

           
        }

        #region ExtendLease API serivce call

        public void ExtendLeaseServiceCall(ExtendLeaseModel extendLeaseModel)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Console.WriteLine(ServiceCallAsync(extendLeaseModel));
            }
            else
            {
                // Offline here passes 3 and 1 to EventInvoke, while the profile and Sertifi paths
                // pass 1 and -1.
                EventInvoke.Instance.SetViewModelDashboardEventArg(OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        private void ExtendLeaseServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Stored before the event is raised so subscribers can read it when notified.
            ExtendLeaseAPIResponse = _extendLeaseServices.ApiResponse;
            EventInvoke.Instance.SetViewModelDashboardEventArg(OperationEvent, e.Message, e.Result, (int)APIConstant.EXTEND_LEASE);

        }

        public async Task ServiceCallAsync(ExtendLeaseModel extendLeaseModel)
        {
            await _extendLeaseServices.PostExtendLease(extendLeaseModel, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// Extends the end date of the received lease with the latest begin date. If no lease was
        /// received, First throws and the catch returns null; a null or empty list also returns
        /// null.
        /// </summary>
        public string GetNewLeaseEndDateByAddingMonths(int month)
        {
            try
            {
                if (CustomerLeaseListResponse != null && CustomerLeaseListResponse.Count > 0)
                {
                    var lease = CustomerLeaseListResponse.OrderByDescending(x => x.LeaseBeginDate).First(rc => rc.IsLeaseReceived == true);
                    if (lease != null)
                    {
                        DateTime LeaseEndDate = lease.LeaseEndDate;
                        DateTime newLeaseEndDate = GetNewExtendedLeaseEndDate(LeaseEndDate, month);
                        return newLeaseEndDate.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ExtendLease Enddate" + e.Message);
            }

            return null;
        }

        /// <summary>
        /// Keeps the extended end date more than 10 days after now. An end date already at or
        /// beyond that threshold simply gets the requested months. Otherwise the requested months
        /// are used if they clear the threshold; if not, the count becomes the calendar-month gap
        /// to the threshold, plus one when that still falls short. Any exception returns
        /// DateTime.MinValue.
        /// </summary>
        private DateTime GetNewExtendedLeaseEndDate(DateTime EndDate, int month)
        {
            var ExtendedenewLeaseEndDate = DateTime.MinValue;
            try
            {
                DateTime currentNewDate = DateTime.Now.AddDays(10);
                if (EndDate < currentNewDate)
                {
                    ExtendedenewLeaseEndDate = EndDate.AddMonths(month);
                    //check if leaseEndDate greater than leaseStartDate+10 days
                    if (ExtendedenewLeaseEndDate > currentNewDate)
                    {
                        MonthValue = month;
                        return ExtendedenewLeaseEndDate;
                    }
                    else
                    {
                        //calculate the count twelve months from extendleaseenddate
                        var monthCount = (currentNewDate.Year * 12 + currentNewDate.Month) - (EndDate.Year * 12 + EndDate.Month);
                        // Example: end date on the 20th, threshold on the 5th three calendar
                        // months later, 1 month requested. One month falls short, the gap is 3,
                        // and adding 3 lands on the 20th after the threshold, so the recursive
                        // call with 3 returns it and MonthValue becomes 3.
                        month = monthCount;
                        //check the addition of monthcount is greater than twelve
                        if (monthCount <= 12)
                        {
                            ExtendedenewLeaseEndDate = EndDate.AddMonths(month);
                            if (ExtendedenewLeaseEndDate < currentNewDate)
                            {
                                // Example: end date on the 10th, threshold on the 25th three
                                // months later; adding 3 lands on the 10th before the threshold,
                                // so 4 months are tried.
                                monthCount = monthCount + 1;
                                month = monthCount;
                            }
                            ExtendedenewLeaseEndDate = GetNewExtendedLeaseEndDate(EndDate, month);
                            return ExtendedenewLeaseEndDate;
                        }
                        else
                        {
                            // Beyond 12 months the gap, or the gap plus one, is applied directly
                            // without recursion.
                            ExtendedenewLeaseEndDate = EndDate.AddMonths(month);
                            if (ExtendedenewLeaseEndDate < currentNewDate)
                            {
                                monthCount = monthCount + 1;
                                month = monthCount;
                                ExtendedenewLeaseEndDate = EndDate.AddMonths(month);
                            }
                            MonthValue = month;
                            return ExtendedenewLeaseEndDate;
                        }
                    }
                }
                else
                {
                    // No shortfall: the requested months are used unchanged.
                    MonthValue = month;
                    return EndDate.AddMonths(month);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ExtendLease Enddate" + e.Message);
            }

            return ExtendedenewLeaseEndDate;
        }
        #endregion

        #region Profile Service

        public void SetProfileServiceCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // With no account loaded, nothing is posted and no event is raised.
                    if (Account != null)
                    {
                        ProfileModel profileModel = new ProfileModel();
                        Console.WriteLine(ServiceCallProfileAsync(profileModel));
                    }
                }
                else
                {
                    EventInvoke.Instance.SetViewModelDashboardEventArg(OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1);
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                EventInvoke.Instance.SetViewModelDashboardEventArg(OperationEvent, "", 2, -1);
            }

        }

        private async Task ServiceCallProfileAsync(ProfileModel profileModel)
        {
            await _profileServices.PostProfile(profileModel, AppConstant.SERVICE_TYPE);
        }

        private void ProfileServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            ProfileAPIResponse = _profileServices.ApiResponse;

            EventInvoke.Instance.SetViewModelDashboardEventArg(OperationEvent, e.Message, e.Result, (int)APIConstant.PROFILE);

        }

        #endregion

        #region Sertifi Service

        /// <summary>
        /// Reads the lease list from the profile response rather than from the local lease store,
        /// so a profile request must have completed; otherwise the null access throws and the catch
        /// reports result 2 with code -1.
        /// </summary>
        public void ViewSignServiceCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    SertifiLeaseModel DataToSign = new SertifiLeaseModel();
                    if (Account != null)
                    {
                        if (ProfileAPIResponse.DATA.CustomerLeaseResponse != null && ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList.Count > 0)
                        {
                            // The first lease with IsLeaseReceived false supplies the envelope and
                            // lease IDs; if there is none, the model is posted with its IDs unset.
                            var lease = ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList.FirstOrDefault(rc => rc.IsLeaseReceived == false);
                            if (lease != null)
                            {
                                DataToSign.EnvelopeID = lease.EnvelopeID;
                                DataToSign.CustomerLeaseID = lease.CustomerLeaseID;
                            }
                        }
                        Console.WriteLine(ServiceCallSertifiLeaseAsync(DataToSign));
                    }
                }
                else
                {
                    EventInvoke.Instance.SetViewModelDashboardEventArg(OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                EventInvoke.Instance.SetViewModelDashboardEventArg(OperationEvent, "", 2, -1);
            }
        }

        private async Task ServiceCallSertifiLeaseAsync(SertifiLeaseModel dataTosign)
        {
            // Posted with AppConstant.GETTOKEN, unlike the extend-lease and profile requests,
            // which use SERVICE_TYPE.
            await _sertifiLeaseServices.PostSertifiLease(dataTosign, AppConstant.GETTOKEN);
        }
        private void SertifiLeaseServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            SertifiLeaseAPIResponse = _sertifiLeaseServices.ApiResponse;

            EventInvoke.Instance.SetViewModelDashboardEventArg(OperationEvent, e.Message, e.Result, (int)APIConstant.GET_TOKEN_SERTIFI);
           
        }

        #endregion 
	}
}

using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;

namespace FenlaNex {
	/// <summary>
	/// Posts a customer address update, though the method is named Put, and reports through
	/// ServiceEvent, retrying after token renewal.
	/// </summary>
	public class UpdateProfileAddressServices {
		ServiceEventArgs _serviceEventArg;

		private readonly ApiHelper _apiHelper;
		private int _callTokenType;

		/*
		 	For regenerate token, store the data to an object.
		 	And we don't change the object’s quality. - Read-only
		 */
		private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.UPDATE_CUSTOMER_PROFILE_SERVICES;
		UpdateProfileAddressModel _updateProfileAddress;
		private readonly Fenlanex.ServiceStatus _serviceStatus;

		/*
		 To get the response. This is property will get value in "PutCustomerAddress" Method.
		 */
		public Response<UpdateProfileAddressResponse> ApiResponse { get; set; }

		/*
		 To Collect Data from Service Layer
		 */
		public event EventHandler<ServiceEventArgs> ServiceEvent;

		public UpdateProfileAddressServices () {
			_apiHelper = new ApiHelper ();
			_serviceEventArg = new ServiceEventArgs ();
			_serviceStatus = new Fenlanex.ServiceStatus ();
			_serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
		}

		/*
		 To Access service to fetch api and response.
		 */
		public async Task PutCustomerAddress (UpdateProfileAddressModel updateProfileAddress, int tokenCallingType) {
			_callTokenType = tokenCallingType;
			HttpResponseMessage responseMessage = null;
			try {
				
				// Saved so the request can be repeated once the token is renewed.
				_updateProfileAddress = updateProfileAddress;
				// Defaults to failure so exceptions and error codes leave Status false.
				ApiResponse = new Response<UpdateProfileAddressResponse> () { Status = false };
				responseMessage = await _apiHelper.InvokePostAPI (_baseApiURL, updateProfileAddress);

				if (responseMessage.StatusCode == HttpStatusCode.OK) {
					ApiResponse = await ResponseContent<UpdateProfileAddressResponse>.ResponseContentAsync (responseMessage);
					_serviceEventArg = ResponseContent<UpdateProfileAddressResponse>.SetResponseResult (ApiResponse);
				} else {
					_serviceEventArg = _serviceStatus.CheckStatusCode (responseMessage, _serviceEventArg, tokenCallingType);
				}
			} catch (Exception) {
				_serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
			} finally {
				// Not raised on 401; after a 401 the retry raises it.
				if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized) {
					ServiceEvent.Invoke (this, _serviceEventArg);
				}
			}
		}
		async void ServiceStatus_OpeartaionEventAsync (object sender, OperationEventArgs e) {
			// Repeats the request only on renewal Result 0 with a stored model.
			if (e.Result == 0 && _updateProfileAddress != null)
				await ReServiceCallAsync (_updateProfileAddress);
		}

		async Task ReServiceCallAsync (UpdateProfileAddressModel updateProfileAddress) {
			await PutCustomerAddress (updateProfileAddress, _callTokenType);
		}
	}
}

using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;

namespace FenlaNex {
	/// <summary>
	/// Posts a user manual request and reports through ServiceEvent, retrying after token renewal.
	/// </summary>
	public class UserManualServices {
		ServiceEventArgs _serviceEventArg;

		private readonly ApiHelper _apiHelper;
		private int _callTokenType;

		/*
		 	For regenerate token, store the data to an object.
		 	And we don't change the object’s quality. - Read-only
		 */
		private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.USER_MANUAL;
		UserManualModel _userManualModel;
		private readonly Fenlanex.ServiceStatus _serviceStatus;

		/*
		 To get the response. This is property will get value in "PostUserManual" Method.
		 */
		public Response<UserManualResponseModel> ApiResponse { get; set; }

		/*
		 To Collect Data from Service Layer
		 */
		public event EventHandler<ServiceEventArgs> ServiceEvent;

		public UserManualServices () {
			_apiHelper = new ApiHelper ();
			_serviceEventArg = new ServiceEventArgs ();
			_serviceStatus = new Fenlanex.ServiceStatus ();
			_serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
		}

		/*
		 To Access service to fetch api and response.
		 */
		public async Task PostUserManual (UserManualModel userManualModel, int tokenCallingType) {
			_callTokenType = tokenCallingType;
			HttpResponseMessage responseMessage = null;
			try {
				
				// Stored for the retry once renewal succeeds.
				_userManualModel = userManualModel;
				// Failure by default so an error never shows stale data.
				ApiResponse = new Response<UserManualResponseModel> () { Status = false };
				responseMessage = await _apiHelper.InvokePostAPI (_baseApiURL, userManualModel);

				if (responseMessage.StatusCode == HttpStatusCode.OK) {
					ApiResponse = await ResponseContent<UserManualResponseModel>.ResponseContentAsync (responseMessage);
					_serviceEventArg = ResponseContent<UserManualResponseModel>.SetResponseResult (ApiResponse);
				} else {
					_serviceEventArg = _serviceStatus.CheckStatusCode (responseMessage, _serviceEventArg, tokenCallingType);
				}
			} catch (Exception) {
				_serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
			} finally {
				// No event on 401; the retry raises it.
				if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized) {
					ServiceEvent.Invoke (this, _serviceEventArg);
				}
			}
		}
		async void ServiceStatus_OpeartaionEventAsync (object sender, OperationEventArgs e) {
			// Retry only when renewal returns Result 0 and a model was stored.
			if (e.Result == 0 && _userManualModel != null)
				await ReServiceCallAsync (_userManualModel);
		}

		async Task ReServiceCallAsync (UserManualModel userManualModel) {
			await PostUserManual (userManualModel, _callTokenType);
		}
	}
}

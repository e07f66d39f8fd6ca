using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;

namespace FenlaNex {
	/// <summary>
	/// Posts a contact information update and reports through ServiceEvent, resending after token
	/// renewal.
	/// </summary>
	public class UpdateDuiContactServices {
		ServiceEventArgs _serviceEventArg;

		private readonly ApiHelper _apiHelper;
		private int _callTokenType;

		/*
		 	For regenerate token, store the data to an object.
		 	And we don't change the object’s quality. - Read-only
		 */
		private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.UPDTAE_DUI_CONTACT_INFORMATION;
		UpdateDuiContactModel _updateDUIContactModel;
		private readonly Fenlanex.ServiceStatus _serviceStatus;

		/*
		 To get the response. This is property will get value in "PostDUIContact" Method.
		 */
		public Response<UpdateDuiContactRespnseModel> ApiResponse { get; set; }

		/*
		 To Collect Data from Service Layer
		 */
		public event EventHandler<ServiceEventArgs> ServiceEvent;

		public UpdateDuiContactServices () {
			_apiHelper = new ApiHelper ();
			_serviceEventArg = new ServiceEventArgs ();
			_serviceStatus = new Fenlanex.ServiceStatus ();
			_serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
		}

		/*
		 To Access service to fetch api and response.
		 */
		public async Task PostDUIContact (UpdateDuiContactModel updateDUIContactModel, int tokenCallingType) {
			_callTokenType = tokenCallingType;
			HttpResponseMessage responseMessage = null;
			try {
				
				// Stored so the same request can be resent after the token is renewed.
				_updateDUIContactModel = updateDUIContactModel;
				// Failed by default so errors never expose a previous call's response.
				ApiResponse = new Response<UpdateDuiContactRespnseModel> () { Status = false };
				responseMessage = await _apiHelper.InvokePostAPI (_baseApiURL, updateDUIContactModel);

				if (responseMessage.StatusCode == HttpStatusCode.OK) {
					ApiResponse = await ResponseContent<UpdateDuiContactRespnseModel>.ResponseContentAsync (responseMessage);
					_serviceEventArg = ResponseContent<UpdateDuiContactRespnseModel>.SetResponseResult (ApiResponse);
				} else {
					_serviceEventArg = _serviceStatus.CheckStatusCode (responseMessage, _serviceEventArg, tokenCallingType);
				}
			} catch (Exception) {
				_serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
			} finally {
				// No event after a 401; the resend raises it.
				if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized) {
					ServiceEvent.Invoke (this, _serviceEventArg);
				}
			}
		}
		async void ServiceStatus_OpeartaionEventAsync (object sender, OperationEventArgs e) {
			// Resend only after a successful renewal, shown by Result 0, and only if a model
			// exists.
			if (e.Result == 0 && _updateDUIContactModel != null)
				await ReServiceCallAsync (_updateDUIContactModel);
		}

		async Task ReServiceCallAsync (UpdateDuiContactModel updateDUIContactModel) {
			await PostDUIContact (updateDUIContactModel, _callTokenType);
		}
	}
}

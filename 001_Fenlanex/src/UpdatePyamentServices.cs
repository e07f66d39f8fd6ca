using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;

namespace FenlaNex {
	/// <summary>
	/// Posts a payment update and reports through ServiceEvent, resending the stored model after
	/// token renewal.
	/// </summary>
	public class UpdatePyamentServices {
		ServiceEventArgs _serviceEventArg;

		private readonly ApiHelper _apiHelper;
		private int _callTokenType;

		/*
		 	For regenerate token, store the data to an object.
		 	And we don't change the object’s quality. - Read-only
		 */
		private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.UPDATE_PAYMENT_SERVICES;
		UpdatePaymentModel _updatePaymentModel;
		private readonly Fenlanex.ServiceStatus _serviceStatus;

		/*
		 To get the response. This is property will get value in "PostUpdatePyament" Method.
		 */
		public Response<UpdatePaymentResponseModel> ApiResponse { get; set; }

		/*
		 To Collect Data from Service Layer
		 */
		public event EventHandler<ServiceEventArgs> ServiceEvent;

		public UpdatePyamentServices () {
			_apiHelper = new ApiHelper ();
			_serviceEventArg = new ServiceEventArgs ();
			_serviceStatus = new Fenlanex.ServiceStatus ();
			_serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
		}

		/*
		 To Access service to fetch api and response.
		 */
		public async Task PostUpdatePyament (UpdatePaymentModel updatePaymentModel, int tokenCallingType) {
			_callTokenType = tokenCallingType;
			HttpResponseMessage responseMessage = null;
			try {
				// Kept for the resend after a renewed token.
				_updatePaymentModel = updatePaymentModel;
				// Failed by default, so a thrown request never leaves an earlier result in place.
				ApiResponse = new Response<UpdatePaymentResponseModel> () { Status = false };
				responseMessage = await _apiHelper.InvokePostAPI (_baseApiURL, updatePaymentModel);

				if (responseMessage.StatusCode == HttpStatusCode.OK) {
					ApiResponse = await ResponseContent<UpdatePaymentResponseModel>.ResponseContentAsync (responseMessage);
					_serviceEventArg = ResponseContent<UpdatePaymentResponseModel>.SetResponseResult (ApiResponse);
				} else {
					_serviceEventArg = _serviceStatus.CheckStatusCode (responseMessage, _serviceEventArg, tokenCallingType);
				}
			} catch (Exception) {
				_serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
			} finally {
				// Skips the event when the post returned 401; the retry path handles 401.
				if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized) {
					ServiceEvent.Invoke (this, _serviceEventArg);
				}
			}
		}
		async void ServiceStatus_OpeartaionEventAsync (object sender, OperationEventArgs e) {
			// Result 0 means the token was renewed; a null model means nothing was sent yet.
			if (e.Result == 0 && _updatePaymentModel != null)
				await ReServiceCallAsync (_updatePaymentModel);
		}

		async Task ReServiceCallAsync (UpdatePaymentModel updatePaymentModel) {
			await PostUpdatePyament (updatePaymentModel, _callTokenType);
		}
	}
}

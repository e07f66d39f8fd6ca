using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;

namespace FenlaNex {
	/// <summary>
	/// Posts an account statement request and raises ServiceEvent with the result, retrying with
	/// the stored model after token renewal.
	/// </summary>
	public class TransectionHistoryServices {

		ServiceEventArgs _serviceEventArg;

		private readonly ApiHelper _apiHelper;
		private int _callTokenType;

		/*
		 	For regenerate token, store the data to an object.
		 	And we don't change the object’s quality. - Read-only
		 */
		private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.ACCOUNT_STATEMENT_SERVICES;
		TransactionHistotryModel _transactionHistotryModel;
		private readonly Fenlanex.ServiceStatus _serviceStatus;

		/*
		 To get the response. This is property will get value in "PostTransectionHistory" Method.
		 */
		public Response<TransectionHistoryResponseModel> ApiResponse { get; set; }

		/*
		 To Collect Data from Service Layer
		 */
		public event EventHandler<ServiceEventArgs> ServiceEvent;

		public TransectionHistoryServices() {
			_apiHelper = new ApiHelper();
			_serviceEventArg = new ServiceEventArgs();
			_serviceStatus = new Fenlanex.ServiceStatus();
			_serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
		}

		/*
		 To Access service to fetch api and response.
		 */
		public async Task PostTransectionHistory (TransactionHistotryModel transactionHistotryModel, int tokenCallingType) {
			_callTokenType = tokenCallingType;
			HttpResponseMessage responseMessage = null;
			try {
				
				// Stored for the retry that follows a successful token renewal.
				_transactionHistotryModel = transactionHistotryModel;
				// Starts as a failed response so a listener never sees an earlier result after an
				// error.
				ApiResponse = new Response<TransectionHistoryResponseModel> () { Status = false };
				responseMessage = await _apiHelper.InvokePostAPI (_baseApiURL, transactionHistotryModel);

				if (responseMessage.StatusCode == HttpStatusCode.OK) {
					ApiResponse = await ResponseContent<TransectionHistoryResponseModel>.ResponseContentAsync (responseMessage);
					_serviceEventArg = ResponseContent<TransectionHistoryResponseModel>.SetResponseResult (ApiResponse);
				} else {
					_serviceEventArg = _serviceStatus.CheckStatusCode (responseMessage, _serviceEventArg, tokenCallingType);
				}
			} catch (Exception) {
				_serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
			} finally {
				// Skipped on 401, because the retry after renewal raises the event instead.
				if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized) {
					ServiceEvent.Invoke (this, _serviceEventArg);
				}
			}
		}

		async void ServiceStatus_OpeartaionEventAsync (object sender, OperationEventArgs e) {
			// Retries only when renewal reported Result 0 and a model has been stored.
			if (e.Result == 0 && _transactionHistotryModel != null)
				await ReServiceCallAsync (_transactionHistotryModel);
		}

		async Task ReServiceCallAsync (TransactionHistotryModel transactionHistotryModel) {
			await PostTransectionHistory (transactionHistotryModel, _callTokenType);
		}
	}
}

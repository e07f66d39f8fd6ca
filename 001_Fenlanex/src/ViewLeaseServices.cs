using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;

namespace FenlaNex {
	/// <summary>
	/// Posts a lease document request and reports through ServiceEvent, retrying after token
	/// renewal.
	/// </summary>
	public class ViewLeaseServices {
		ServiceEventArgs _serviceEventArg;

		private readonly ApiHelper _apiHelper;
		/// <summary>
		/// Unlike the other services, the retry here passes -1 as its token calling type.
		/// </summary>
		private readonly int _callTokenType = -1;

		/*
		 	For regenerate token, store the data to an object.
		 	And we don't change the object’s quality. - Read-only
		 */
		private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.LEASE_DOCUMENT;
		CustomerLease _customerLease;
		private readonly Fenlanex.ServiceStatus _serviceStatus;
		/*
		 To get the response. This is property will get value in "PostLeaseDocument" Method.
		 */
		public Response<LeaseDocumentResponse> ApiResponse { get; set; }

		/*
		 To Collect Data from Service Layer
		 */
		public event EventHandler<ServiceEventArgs> ServiceEvent;

		public ViewLeaseServices () {
			_apiHelper = new ApiHelper ();
			_serviceEventArg = new ServiceEventArgs ();
			_serviceStatus = new Fenlanex.ServiceStatus ();
			_serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
		}

		/*
		 To Access service to fetch api and response.
		 */
		public async Task PostLeaseDocument (CustomerLease customerLease, int tokenCallingType) {
			HttpResponseMessage responseMessage = null;
			try {
				
				// Kept so the lease request can be resent after renewal.
				_customerLease = customerLease;
				// Failed by default until an OK response is parsed.
				ApiResponse = new Response<LeaseDocumentResponse> () { Status = false };
				responseMessage = await _apiHelper.InvokePostAPI (_baseApiURL, customerLease);
				if (responseMessage.StatusCode == HttpStatusCode.OK) {
					ApiResponse = await ResponseContent<LeaseDocumentResponse>.ResponseContentAsync (responseMessage);
					_serviceEventArg = ResponseContent<LeaseDocumentResponse>.SetResponseResult (ApiResponse);
				} else {
					_serviceEventArg = _serviceStatus.CheckStatusCode (responseMessage, _serviceEventArg, tokenCallingType);
				}
			} catch (Exception) {
				_serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
			} finally {
				// No event when the post returned 401; the retry raises it after renewal.
				if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized) {
					ServiceEvent.Invoke (this, _serviceEventArg);
				}
			}
		}
		async void ServiceStatus_OpeartaionEventAsync (object sender, OperationEventArgs e) {
			// Resend only on renewal Result 0 with a stored lease model.
			if (e.Result == 0 && _customerLease != null)
				await ReServiceCallAsync (_customerLease);
		}

		async Task ReServiceCallAsync (CustomerLease customerLease) {
			await PostLeaseDocument (customerLease, _callTokenType);
		}
	}
}

/*
 * Sends an app version model to AppVersionServices when the device is online and relays the
 * outcome to subscribers of OpeartaionEvent. Control goes from AppVersionServiceCall to
 * ServiceCallAsync and then to the service, whose ServiceEvent handler copies ApiResponse and
 * forwards the message.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;

namespace FenlaNex {
	public class AppVersionViewModel {
		readonly AppVersionServices _appVersionServices;
		public Response<AppVersionResponseModel> AppVersionAPIResponse { get; set; }
		public event EventHandler<OperationEventArgs> OpeartaionEvent;

		public AppVersionViewModel () {
			_appVersionServices = new AppVersionServices ();
			_appVersionServices.ServiceEvent += AppVersionServices_ServiceEvent;
		}

		/// <summary>
		/// This is async void, so callers cannot await it. Without a connection no request is made
		/// and only the offline message is raised.
		/// </summary>
		public async void AppVersionServiceCall (AppVersionModel appVersionModel) {
			if (CrossConnectivity.Current.IsConnected) {
				await ServiceCallAsync (appVersionModel);
			} else {
				EventInvoke.Instance.SetViewModelEventArg (OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
			}
		}

		async Task ServiceCallAsync (AppVersionModel appVersionModel) {
			await _appVersionServices.PostAppVersion (appVersionModel, AppConstant.GETTOKEN);
		}

		void AppVersionServices_ServiceEvent (object sender, ServiceEventArgs e) {
			AppVersionAPIResponse = _appVersionServices.ApiResponse;
			EventInvoke.Instance.SetViewModelEventArg (OpeartaionEvent, e.Message, 1, e.Result);
		}
	}
}

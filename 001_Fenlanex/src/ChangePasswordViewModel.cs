/*
 * Runs a change-password request in two asynchronous steps. First ValidationChangePassword checks
 * the model, and its validationEvent either starts the post or reports the validation message.
 * Then the service's ServiceEvent publishes the server result through OpeartaionEvent. The model
 * is held in _changePasswordModel between the two steps, so it must be set before validation runs.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;

namespace FenlaNex {
	public class ChangePasswordViewModel {
		readonly ValidationChangePassword _validationChangePassword;
		/// <summary>
		/// Set on each online call and read later by ServiceCallAsync; a second call before the
		/// first finishes replaces it.
		/// </summary>
		ChangePasswordModel _changePasswordModel;
		readonly ChangePasswordService _changePasswordService;
		public Response<ChangePasswordResponseModel> ChangePasswordAPIResponse { get; set; }
		public event EventHandler<OperationEventArgs> OpeartaionEvent;

		public ChangePasswordViewModel () {
			_validationChangePassword = new ValidationChangePassword ();
			_validationChangePassword.validationEvent += ValidationChangePassword_validationEventAsync;
			_changePasswordService = new ChangePasswordService ();
			_changePasswordService.ServiceEvent += ChangePasswordService_ServiceEvent;
		}

		public void ChangePasswordServiceCall (ChangePasswordModel changePasswordData) {
			if (CrossConnectivity.Current.IsConnected) {
				_changePasswordModel = changePasswordData;
				_validationChangePassword.ResetPasswordValidation (changePasswordData);

			} else {
				EventInvoke.Instance.SetViewModelEventArg (OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
			}
		}

		async void ValidationChangePassword_validationEventAsync (object sender, ValidationEventArgs e) {
			// A Result of 0 from validation is the only case that reaches the network; any other
			// value raises the validation message with codes 0 and 1.
			if (e.Result == 0) {
				await ServiceCallAsync ();
			} else {
				EventInvoke.Instance.SetViewModelEventArg (OpeartaionEvent, e.Message, 0, 1);
			}
		}

		async Task ServiceCallAsync () {
			await _changePasswordService.PostChangePassword (_changePasswordModel, AppConstant.SERVICE_TYPE);
		}

		void ChangePasswordService_ServiceEvent (object sender, ServiceEventArgs e) {
			ChangePasswordAPIResponse = _changePasswordService.ApiResponse;
			EventInvoke.Instance.SetViewModelEventArg (OpeartaionEvent, e.Message, 1, e.Result);
		}
	}
}

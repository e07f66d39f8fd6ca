/*
 * Backs a contact-us screen: it loads stored account and authentication data, supplies the subject
 * picker list, and sends a contact-us model through validation and then ContactUsServices.
 * Validation reports back through validationEvent, which either posts the model with
 * AppConstant.SERVICE_TYPE or raises the validation message. The service result returns through
 * ServiceEvent and is forwarded on OperationEvent.
 */
using System;
using System.Collections.Generic;
using Plugin.Connectivity;

namespace FenlaNex {
    public class ViewModelContactUs   {
		ContactUsModel _contactUsModel;
		readonly ContactUsServices _contactUsServices;
		readonly ValidationContactUs _validationContactUs;
        public Account Account;
        public AuthenticateAppUserResponse AuthenticateUserResponse;
        public Response<ContactUsResponseModel> ContactUsAPIResponse { get; set; }
		public event EventHandler<OperationEventArgs> OperationEvent;

		public ViewModelContactUs () {
			_validationContactUs = new ValidationContactUs ();
			_validationContactUs.validationEvent += ValidationContactUs_validationEventAsync;
			_contactUsServices = new ContactUsServices ();
			_contactUsServices.ServiceEvent += ContactUsServices_serviceEvent;
		}

        /// <summary>
        /// Creates new AccountDB and AuthenticateUserDB instances on each call and copies their
        /// current values into the public fields.
        /// </summary>
        public void GetDashboardData()
        {
            AccountDB _accountDB = new AccountDB();
            AuthenticateUserDB autheticateUserDB = new AuthenticateUserDB();
            this.Account = _accountDB.Account;
            AuthenticateUserResponse = autheticateUserDB.AuthenticateAppUserResponse;
		}

		public void ContactUsServiceCall (ContactUsModel contactUsModelData) {
			if (CrossConnectivity.Current.IsConnected) {
				// Stored first because the validation handler posts this field, not the argument.
				_contactUsModel = contactUsModelData;
				_validationContactUs.ValidationContactUS (_contactUsModel);
			} else {
				EventInvoke.Instance.SetViewModelEventArg (OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
			}
		}

		async void ValidationContactUs_validationEventAsync (object sender, ValidationEventArgs e) {
			if (e.Result == 0) {
				await _contactUsServices.PostContactUs (_contactUsModel, AppConstant.SERVICE_TYPE);
			} else {
				EventInvoke.Instance.SetViewModelEventArg (OperationEvent, e.Message, 0, 1);
			}
		}

		void ContactUsServices_serviceEvent (object sender, ServiceEventArgs e) {
			// ContactUsAPIResponse is updated before OperationEvent fires, so handlers can read
			// it.
			ContactUsAPIResponse = _contactUsServices.ApiResponse;
			EventInvoke.Instance.SetViewModelEventArg (OperationEvent, e.Message, 1, e.Result);
		}


        /// <summary>
        /// Returns a new list on each call. The first entry is the Select Subject prompt, followed
        /// by nine subjects, ten entries in all.
        /// </summary>
        public List<Fenlanex.SubjectModal> GetSubjectList()
        {
            return new List<Fenlanex.SubjectModal>()

            {
                new Fenlanex.SubjectModal() { Subject = "Select Subject"},
                new Fenlanex.SubjectModal() { Subject = "Calibration"},
                new Fenlanex.SubjectModal() { Subject = "Billing"},
                new Fenlanex.SubjectModal() { Subject = "Lockout"},
                new Fenlanex.SubjectModal() { Subject = "Account Update"},
                new Fenlanex.SubjectModal() { Subject = "Vehicle Switch"},
                new Fenlanex.SubjectModal() { Subject = "Vehicle Maintenance"},
                new Fenlanex.SubjectModal() { Subject = "Paperwork"},
                new Fenlanex.SubjectModal() { Subject = "Troubleshooting"},
                new Fenlanex.SubjectModal() { Subject = "Other"}
            };
        }
    }
}

// Stand-in for the company's REST API: service centres, documents, maintenance reports, contact-us
// and device removal.
using System.Globalization;
using Fenlanex;
using FenlaNex;
using Newtonsoft.Json.Linq;

namespace FenlanexApi
{
    public static class ServiceRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            // The de-install form the app downloads by plain GET, without a token.
            app.MapGet("/Documents/GAForm.pdf", () => Results.File(Pdf.Make("Device removal form", "Customer name:", "Customer ID:", "Vehicle:", "Signature:"), "application/pdf", "GAForm.pdf"));

            app.Post<ContactUsModel>(store, AppConstant.CONTACTUS_SERVICES, Caller.Customer, (call, model) =>
            {
                if (string.IsNullOrWhiteSpace(model.Subject))
                {
                    return ApiHost.Fail(AppConstant.PLEASE_SELECT_SUBJECT);
                }
                if (model.Message == null || model.Message.Trim().Length < 10)
                {
                    return ApiHost.Fail(AppConstant.PLEASE_CONTACT_US_ENTER_MESSAGE);
                }
                return ApiHost.Ok(new ContactUsResponseModel { IsEmailSent = true }, "Thank you for contacting us. We will get back to you shortly.");
            });

            app.Post<ChangeServiceCenterModel>(store, AppConstant.CHANGE_SERVICE_CENTER, Caller.Customer, (call, model) =>
            {
                string zip = model.PostalCode?.Trim() ?? string.Empty;
                ZipCode place = call.Store.Data.ZipCodes.TryGetValue(zip, out ZipCode known) ? known : null;
                if (place == null)
                {
                    return ApiHost.Fail(AppConstant.NO_SERVICE_CENTER_FOUND);
                }
                string state = string.IsNullOrWhiteSpace(model.StateCode) ? place.StateCode : model.StateCode.Trim().ToUpperInvariant();
                List<ServiceCenter> found = new List<ServiceCenter>();
                foreach (ServiceCenter center in call.Store.Data.ServiceCenters.Where(c => c.StateCode == state))
                {
                    center.Distance = (int)Math.Round(Miles(place, center));
                    center.FullAddress = center.AddressLine1 + ", " + center.City + ", " + center.StateCode + " " + center.PostalCode;
                    center.IsSelected = center.IsDefult = center.ServiceCenterID == call.Customer.Account.ServiceCenterID;
                    if (model.Distance <= 0 || center.Distance <= model.Distance)
                    {
                        found.Add(center);
                    }
                }
                if (found.Count == 0)
                {
                    return ApiHost.Fail(AppConstant.NO_SERVICE_CENTER_FOUND);
                }
                return ApiHost.Ok(new ChangeServiceCenterResponseModel { ServiceCenterList = found.OrderBy(c => c.Distance).ToList() });
            });

            app.Post<InsertServiceCenterModel>(store, AppConstant.INSERT_SERVICE_CENTER, Caller.Customer, (call, model) =>
            {
                ServiceCenter center = call.Store.Data.ServiceCenters.FirstOrDefault(c => c.ServiceCenterID == model.CurrentServiceCenterID);
                Account account = call.Customer.Account;
                if (center == null)
                {
                    return ApiHost.Fail("Unknown service center.");
                }
                if (account.DoesAllowOnlyInStateServicing && center.StateCode != account.RegulatoryState)
                {
                    return ApiHost.Fail(AppConstant.YOU_CANNOT_SET_YOUR_SERVICE_CENTER);
                }
                call.Store.MoveTo(call.Customer, center);
                return ApiHost.Ok(new InsertServiceCenterResponseModel { IsUpdated = true }, "Your service center has been changed to " + center.ServiceCenterName + ".");
            });

            app.Post<UserManualModel>(store, AppConstant.USER_MANUAL, Caller.User, (call, model) =>
            {
                if (!call.Store.Data.States.TryGetValue(model.StateCode?.Trim().ToUpperInvariant() ?? string.Empty, out string name))
                {
                    return ApiHost.Fail("There is no user manual for this state.");
                }
                return ApiHost.Ok(new UserManualResponseModel { Name = name, UserManual = Convert.ToBase64String(Pdf.Make(name + " user manual", "How to use your device in " + name + ".", "Blow into the device before starting the vehicle.", "Keep your calibration appointments.")) });
            });

            // One path, two requests: a maintenance report, or the state's maintenance document.
            app.Post<JObject>(store, AppConstant.REPORT_VEHICALE_MAINTENANCE, Caller.Customer, (call, body) =>
            {
                if (body?["RepairCenterName"] == null)
                {
                    VehicleMaintenanceDocumentModel request = body?.ToObject<VehicleMaintenanceDocumentModel>() ?? new VehicleMaintenanceDocumentModel();
                    if (!call.Store.Data.States.TryGetValue(request.StateCode?.Trim().ToUpperInvariant() ?? string.Empty, out string name))
                    {
                        return ApiHost.Fail("There is no maintenance document for this state.");
                    }
                    return ApiHost.Ok(new VehicleMaintenanceDocumentResponseModel { Document = Convert.ToBase64String(Pdf.Make(name + " vehicle maintenance", "Report any repair that needs the device to be disconnected.", "Bring the repair receipt to your next service appointment.")) });
                }
                ReportVehicleMaintenanceModel report = body.ToObject<ReportVehicleMaintenanceModel>();
                if (string.IsNullOrWhiteSpace(report.RepairCenterName) || string.IsNullOrWhiteSpace(report.RepairCenterPhone) || string.IsNullOrWhiteSpace(report.RepairStartDate)
                    || string.IsNullOrWhiteSpace(report.RepairEndDate) || string.IsNullOrWhiteSpace(report.RepairType) || string.IsNullOrWhiteSpace(report.RepairDescription))
                {
                    return ApiHost.Fail("Please fill in every field of the report.");
                }
                return ApiHost.Ok(new ReportVehicleMaintenanceResponseModel { IsTransactionCreated = true }, "Your vehicle maintenance report has been received.");
            });

            app.Post<DeInstallModel>(store, AppConstant.DEINSTALL, Caller.Customer, (call, model) =>
            {
                Customer customer = call.Customer;
                Account account = customer.Account;
                string notEligible = account.CustomerStatusCode != 503 ? AppConstant.Dialog_User_Is_Not_Active
                    : !customer.RemovalApproved ? "Your monitoring authority has not yet approved the removal of your device."
                    : null;
                decimal owe = Math.Max(0, account.AccountBalance + customer.AdminClosingFee - customer.DepositCredit);
                return ApiHost.Ok(new DeInstallResponseModel
                {
                    GetAccountBalanceResponse = new GetAccountBalanceResponse
                    {
                        CustomerID = customer.CustomerID,
                        RemovalApprovalDate = customer.RemovalApproved ? DateTime.Today : DateTime.MinValue,
                        CurrentBalanceDue = (double)account.AccountBalance,
                        AdminClosingFee = customer.AdminClosingFee,
                        DepositCredit = customer.DepositCredit,
                        YouOwe = owe,
                        IsCustomerEligiable = notEligible == null,
                        ValidationMessage = notEligible
                    },
                    DeInstallQuestionAnswerResponseList = new DeInstallQuestionAnswerResponseList { DeInstallQuestionAnswerDetails = call.Store.Data.DeInstallSteps },
                    IsDocumentNeeded = !account.IsVoluntary,
                    GAForm = call.BaseUrl + "/Documents/GAForm.pdf"
                }, notEligible);
            });

            app.Post<UploadDocumentsModel>(store, AppConstant.UPLOAD_DOCUMENTS, Caller.Customer, (call, model) =>
            {
                if (model.File == null || model.File.Length == 0 || string.IsNullOrWhiteSpace(model.FileName))
                {
                    return ApiHost.Fail("Please choose a file to upload.");
                }
                return ApiHost.Ok(new UploadDocumentResponseModel { IsEmailSent = true }, "Document uploaded successfully");
            });

            app.Post<LastShippinginfoModel>(store, AppConstant.LAST_SHIPPING_INFO, Caller.Customer, (call, model) =>
            {
                CustomerAddressResponse address = call.Customer.Address;
                return ApiHost.Ok(call.Customer.LastShipping ?? new LastShippinginfoResponseModel
                {
                    OrderStatus = "No shipment",
                    ShipToName = call.Customer.DisplayName(),
                    ShipToAddress1 = address.AddressLine1,
                    ShipToAddress2 = address.AddressLine2,
                    ShipToCity = address.City,
                    ShipToState = address.StateCode,
                    ShipToZip = address.PostalCode
                });
            });

            app.Post<DeviceRemovalConfirmationModel>(store, AppConstant.DEVICE_REMOVAL_CONFIRMATION, Caller.Customer, (call, model) =>
            {
                if (string.IsNullOrWhiteSpace(model.FirstAvailableDate) || string.IsNullOrWhiteSpace(model.SecondAvailableDate) || string.IsNullOrWhiteSpace(model.ContactCustomer))
                {
                    return ApiHost.Fail("Please give two dates and a way to contact you.");
                }
                return ApiHost.Ok(new DeviceRemovalConfirmationResponseModel { IsEmailSent = true }, "Your removal request has been sent to " + call.Customer.Account.SVCName + ". They will contact you to confirm the appointment.");
            });
        }

        /// <summary>
        /// Great-circle distance in miles from a zip code to a centre.
        /// </summary>
        static double Miles(ZipCode from, ServiceCenter to)
        {
            double lat = double.Parse(to.Latitude, CultureInfo.InvariantCulture), lon = double.Parse(to.Longitude, CultureInfo.InvariantCulture);
            double dLat = (lat - from.Latitude) * Math.PI / 180, dLon = (lon - from.Longitude) * Math.PI / 180;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(from.Latitude * Math.PI / 180) * Math.Cos(lat * Math.PI / 180) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 3959 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}

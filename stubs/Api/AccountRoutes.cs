// Stand-in for the company's REST API: the dashboard, profile, leases, calibration, lockout and
// notifications of the signed-in user's account.
using System.Globalization;
using System.Net;
using Fenlanex;
using FenlaNex;

namespace FenlanexApi
{
    public static class AccountRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            // Knowledge-centre and info-tile links point here.
            app.MapGet("/Pages/{name}", (string name) => AuthRoutes.Page(WebUtility.HtmlEncode(name), "<p>Stand-in page for " + WebUtility.HtmlEncode(name) + ".</p>"));

            app.Post<DashboardModel>(store, AppConstant.SIGN_IN_SERVICES, Caller.User, (call, model) =>
            {
                User user = call.User;
                if (!string.IsNullOrEmpty(model?.DeviceID) && !user.Devices.ContainsKey(model.DeviceID))
                {
                    user.Devices[model.DeviceID] = new Device();
                }
                List<Customer> customers = call.Store.CustomersOf(user);
                CustomerLease original = customers.SelectMany(c => c.Leases).FirstOrDefault(l => l.LeaseDescription == AppConstant.LEASE_ORIGNAL);
                KnowledgeCenterResponse links = call.Store.Data.KnowledgeCenter;
                return ApiHost.Ok(new DashboardResponseModel
                {
                    AuthenticateUserResponse = new AuthenticateAppUserResponse
                    {
                        UserID = user.UserID,
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        IsEmailValidated = user.IsEmailValidated,
                        IsPasswordChangeRequired = user.IsPasswordChangeRequired,
                        IsOriginalLeaseReceived = original != null && original.IsLeaseReceived,
                        Accounts = customers.Select(c => call.Store.AccountFor(c, user)).ToList()
                    },
                    KnowledgeCenterResponse = new KnowledgeCenterResponse
                    {
                        URLLearn = ApiHost.Absolute(call.BaseUrl, links.URLLearn),
                        URLPrivacyPolicy = ApiHost.Absolute(call.BaseUrl, links.URLPrivacyPolicy),
                        URLDataPolicy = ApiHost.Absolute(call.BaseUrl, links.URLDataPolicy),
                        URLTermsOfUse = ApiHost.Absolute(call.BaseUrl, links.URLTermsOfUse)
                    }
                }, AppConstant.MSG_POST_SIGN_IN_SERRVICE);
            });

            app.Post<ProfileModel>(store, AppConstant.CUSTOMER_PROFILE_SERVICES, Caller.Customer, (call, model) =>
                ApiHost.Ok(new ProfileResponseModel
                {
                    CustomerAddressResponse = call.Customer.Address,
                    CustomerDUIInformationResponse = call.Customer.Dui,
                    CustomerLeaseResponse = new CustomerLeaseResponse { CustomerLeaseList = call.Customer.Leases }
                }));

            app.Post<UpdateProfileAddressModel>(store, AppConstant.UPDATE_CUSTOMER_PROFILE_SERVICES, Caller.Customer, (call, model) =>
            {
                if (!call.Customer.Account.CanChangeHomeAddress)
                {
                    return ApiHost.Fail("Your home address cannot be changed in the app. Please contact customer service.");
                }
                if (string.IsNullOrWhiteSpace(model.AddressLine1) || string.IsNullOrWhiteSpace(model.City) || string.IsNullOrWhiteSpace(model.StateCd)
                    || model.PostalCode == null || model.PostalCode.Trim().Length != 5)
                {
                    return ApiHost.Fail("Please enter a complete address with a 5-digit zip code.");
                }
                CustomerAddressResponse address = call.Customer.Address;
                address.AddressLine1 = model.AddressLine1.Trim();
                address.AddressLine2 = model.AddressLine2?.Trim();
                address.City = model.City.Trim();
                address.StateCode = model.StateCd.Trim().ToUpperInvariant();
                address.PostalCode = model.PostalCode.Trim();
                call.Customer.Account.CustomerState = address.StateCode;
                if (address.StateCode != call.Customer.Account.RegulatoryState)
                {
                    // Stored all the same; the app shows this text as a warning.
                    return ApiHost.Fail(AppConstant.Dialog_entered_is_out_of_state);
                }
                return ApiHost.Ok(new UpdateProfileAddressResponse { IsUpdated = true }, AppConstant.SUCCESS_ADDRESS_CHANGE);
            });

            app.Post<UpdateDuiContactModel>(store, AppConstant.UPDTAE_DUI_CONTACT_INFORMATION, Caller.Customer, (call, model) =>
            {
                CustomerDuiInformationResponse dui = call.Customer.Dui;
                dui.AttorneyName = model.AttorneyName;
                dui.AttorneyPhoneNumber = model.AttorneyPhoneNumber;
                dui.AttorneyEmailAddress = model.AttorneyEmailAddress;
                dui.DUIAssessmentCenterName = model.DUIAssessmentCenterName;
                dui.DUIAssessmentCenterPhoneNumber = model.DUIAssessmentCenterPhoneNumber;
                dui.DUIAssessmentCenterEmailAddress = model.DUIAssessmentCenterEmailAddress;
                dui.SR22InsuranceAgentName = model.SR22InsuranceAgentName;
                dui.SR22InsuranceAgentPhoneNumber = model.SR22InsuranceAgentPhoneNumber;
                dui.SR22InsuranceAgentEmailAddress = model.SR22InsuranceAgentEmailAddress;
                dui.OtherName = model.OtherName;
                dui.OtherPhoneNumber = model.OtherPhoneNumber;
                dui.OtherEmailAddress = model.OtherEmailAddress;
                if (!string.IsNullOrEmpty(model.PolicyRenewalDate))
                {
                    dui.PolicyRenewalDate = model.PolicyRenewalDate;
                }
                return ApiHost.Ok(new UpdateDuiContactRespnseModel { IsUpdated = true }, AppConstant.SUCCESS_DUI_CHANGE);
            });

            app.Post<CustomerLeaseModel>(store, AppConstant.CUSTOMER_LEASE, Caller.Customer, (call, model) =>
                ApiHost.Ok(new CustomerLeaseResponse { CustomerLeaseList = call.Customer.Leases }));

            app.Post<CustomerLease>(store, AppConstant.LEASE_DOCUMENT, Caller.Customer, (call, model) =>
            {
                CustomerLease lease = call.Customer.Leases.FirstOrDefault(l => l.CustomerLeaseID == model?.CustomerLeaseID);
                if (lease == null)
                {
                    return ApiHost.Fail(AppConstant.INVALID_CUSTOMER_LEASE_ID);
                }
                byte[] pdf = Pdf.Make(new[]
                {
                    new[] { "Lease agreement - " + lease.LeaseDescription,
                        "Customer " + call.Customer.CustomerID + ": " + call.Customer.DisplayName(),
                        "Lease " + lease.CustomerLeaseID + " from " + lease.LeaseBeginDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " to " + lease.LeaseEndDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                        "Amount: $" + lease.LeaseAmount.ToString("0.00", CultureInfo.InvariantCulture) },
                    new[] { "Terms", "The device stays the property of the lessor.", lease.IsLeaseReceived ? "Signed." : "Not signed yet." }
                });
                return ApiHost.Ok(new LeaseDocumentResponse { LeaseDocument = Convert.ToBase64String(pdf) });
            });

            app.Post<SertifiLeaseModel>(store, AppConstant.SERTIFI_LEASSE_URL, Caller.Customer, (call, model) =>
            {
                CustomerLease lease = call.Customer.Leases.FirstOrDefault(l => !l.IsLeaseReceived && (model.CustomerLeaseID == 0 || l.CustomerLeaseID == model.CustomerLeaseID));
                if (lease == null)
                {
                    return ApiHost.Fail("There is no lease waiting for your signature.");
                }
                string ticket = PaymentRoutes.NewTicket(call.Store, new Ticket { Kind = "Sign", Customer = call.Customer, Lease = lease });
                return ApiHost.Ok(new SertifiLeaseResponseModel { EnvelopeID = lease.EnvelopeID, RecipientURL = call.BaseUrl + "/Hosted/Sign/" + ticket });
            });

            app.Post<ExtendLeaseModel>(store, AppConstant.EXTEND_LEASE, Caller.Customer, (call, model) =>
            {
                List<CustomerLease> leases = call.Customer.Leases;
                DateTime? newEnd = Store.ParseDate(model.NewLeaseEndDate);
                CustomerLease last = leases.OrderBy(l => l.LeaseEndDate).LastOrDefault();
                if (last == null || newEnd == null || newEnd <= last.LeaseEndDate || newEnd <= DateTime.Today)
                {
                    return ApiHost.Fail("Please choose a new lease end date after the current one.");
                }
                if (leases.Any(l => !l.IsLeaseReceived))
                {
                    return ApiHost.Fail("Please sign your pending lease before extending it again.");
                }
                CustomerLease original = leases.First();
                double perDay = original.LeaseAmount / Math.Max(1, (original.LeaseEndDate - original.LeaseBeginDate).TotalDays);
                int id = call.Store.NextId();
                leases.Add(new CustomerLease
                {
                    LeaseDescription = AppConstant.LEASE_EXTENSION,
                    LeaseBeginDate = last.LeaseEndDate.AddDays(1),
                    LeaseEndDate = newEnd.Value,
                    LeaseAmount = Math.Round(perDay * (newEnd.Value - last.LeaseEndDate).TotalDays, 2),
                    IsLeaseReceived = false,
                    CustomerLeaseID = id,
                    EnvelopeID = "ENV-" + id,
                    RecipientName = call.Customer.DisplayName()
                });
                return ApiHost.Ok(new ExtendLeaseResponseModel { LeaseExtensionSuccessful = true }, AppConstant.SUCCESS_LEASE_EXTENDED);
            });

            app.Post<InfoTileModel>(store, AppConstant.InfoTile, Caller.User, (call, model) =>
                ApiHost.Ok(new InfoTileResponseModel
                {
                    infoTiles = call.Store.Data.InfoTiles.Select(t => new InfoTile { Title = t.Title, Description = t.Description, URL = ApiHost.Absolute(call.BaseUrl, t.URL), ImagePath = ApiHost.Absolute(call.BaseUrl, t.ImagePath) }).ToList()
                }));

            app.Post<RecalInformationModel>(store, AppConstant.RECALINFORMATION, Caller.Customer, (call, model) =>
            {
                Customer customer = call.Customer;
                if (customer.RecalOrder != null)
                {
                    // DATA null tells the app a work order already exists.
                    return ApiHost.Ok<RecalInformationResponseModel>(null, AppConstant.CALIBRATION_EXIST);
                }
                CustomerAddressResponse address = customer.Address;
                return ApiHost.Ok(new RecalInformationResponseModel
                {
                    ErrorCode = customer.Account.NextCalibrationDate.Date < DateTime.Today ? 8 : 0,
                    IsExpeditedShippingAvailable = true,
                    CanChangeShippingAddress = true,
                    DefaultShipToName = customer.DisplayName(),
                    DefaultShipToAddress1 = address.AddressLine1,
                    DefaultShipToAddress2 = address.AddressLine2,
                    DefaultShipToCity = address.City,
                    DefaultShipToState = address.StateCode,
                    DefaultShipToZip = address.PostalCode
                });
            });

            app.Post<RecalOrderModel>(store, AppConstant.RECALORDER, Caller.Customer, (call, model) =>
            {
                Customer customer = call.Customer;
                if (customer.RecalOrder != null)
                {
                    return ApiHost.Fail(AppConstant.CALIBRATION_EXIST);
                }
                if (customer.Account.CustomerStatusCode != 503)
                {
                    return ApiHost.Fail(AppConstant.User_Is_Not_Active_Message);
                }
                if (string.IsNullOrWhiteSpace(model.ShipToAddress1) || string.IsNullOrWhiteSpace(model.ShipToZip))
                {
                    return ApiHost.Fail("Please enter the shipping address.");
                }
                DateTime shipping = DateTime.Today.AddDays(model.IsExpeditedShipping ? 1 : 3);
                AccountStatement charge = call.Store.Post(customer, model.IsExpeditedShipping ? "Calibration order - expedited shipping" : "Calibration order - shipping", model.IsExpeditedShipping ? 35m : 15m, "Charge");
                customer.RecalOrder = new RecalOrderResponseModel { IsRecalOrderCreated = true, CustomerTransactionID = int.Parse(charge.Reference, CultureInfo.InvariantCulture), ShippingDate = shipping };
                customer.LastShipping = new LastShippinginfoResponseModel
                {
                    OrderDate = DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                    OrderStatus = "Ordered",
                    ShipmentDate = shipping.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                    TrackingNumber = "1Z" + charge.Reference,
                    Carrier = "UPS",
                    ShipToName = model.ShipToName,
                    ShipToAddress1 = model.ShipToAddress1,
                    ShipToAddress2 = model.ShipToAddress2,
                    ShipToCity = model.ShipToCity,
                    ShipToState = model.ShipToState,
                    ShipToZip = model.ShipToZip
                };
                // The calibration is now due a week after the unit arrives.
                customer.Account.NextCalibrationDate = shipping.AddDays(7);
                return ApiHost.Ok(customer.RecalOrder, "Your calibration has been ordered.");
            });

            app.Post<CalibrationMessageModel>(store, AppConstant.CALIBRATION_MESSAGE, Caller.Customer, (call, model) =>
            {
                if (!call.Store.Data.CalibrationMessages.TryGetValue(model.CalibrationType, out string text))
                {
                    return ApiHost.Fail("Unknown calibration type.");
                }
                DateTime date = model.NextCalibrationDate == DateTime.MinValue ? call.Customer.Account.NextCalibrationDate : model.NextCalibrationDate;
                return ApiHost.Ok(new CalibrationMessageResponseModel { CalibrationMessage = text.Replace("{date}", date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)) });
            });

            app.Post<LockoutFeeModel>(store, AppConstant.GET_LOCKOUT_FEE, Caller.Customer, (call, model) =>
                call.Customer.Account.ResetLockoutStatus != (int)AppConstant.ResetLockoutStatus.InLockout
                    ? ApiHost.Fail("Your account is not in lockout.")
                    : ApiHost.Ok(new LockoutFeeResponseModel { LockoutCost = call.Customer.LockoutCost }));

            app.Post<CustomerLockoutModel>(store, AppConstant.GET_CUSTOMER_LOCKOUT, Caller.Customer, (call, model) =>
            {
                Customer customer = call.Customer;
                Account account = customer.Account;
                if (account.DeviceType == (int)AppConstant.DeviceType.Legacy)
                {
                    return ApiHost.Fail("A legacy device is reset at your service center.");
                }
                // The first request sends the reset to the device (in progress); the next one,
                // the app's Refresh, finds it done.
                if (account.ResetLockoutStatus == (int)AppConstant.ResetLockoutStatus.InLockout)
                {
                    call.Store.Post(customer, "Lockout reset fee", customer.LockoutCost, "Charge");
                    account.ResetLockoutStatus = (int)AppConstant.ResetLockoutStatus.Pending;
                    return ApiHost.Ok(new CustomerResetLockoutResponseModel { GetLockoutDetailsResponse = LockoutDetails(customer, call.User) }, "Your lockout reset is in progress.");
                }
                if (account.ResetLockoutStatus != (int)AppConstant.ResetLockoutStatus.Pending)
                {
                    return ApiHost.Fail("Your account is not in lockout.");
                }
                account.ResetLockoutStatus = (int)AppConstant.ResetLockoutStatus.ResetSuccess;
                account.IsResetLockout = false;
                customer.Notifications.Add(new Notification { NotificationQueueID = call.Store.NextId(), Title = "Lockout reset", Description = "Your lockout reset was successful.", CreateDate = DateTime.Now, StatusCode = Notice.Sent });
                return ApiHost.Ok(new CustomerResetLockoutResponseModel
                {
                    GetLockoutDetailsResponse = LockoutDetails(customer, call.User),
                    LockoutFeeResponse = new LockoutFeeResponse { LockoutCost = customer.LockoutCost },
                    UpdateLockoutDetailsResponse = new UpdateLockoutDetailsResponse { ResetSuccessful = true }
                }, "Your lockout reset was successful.");
            });

            app.Post<ResetLockoutWorkorderModel>(store, AppConstant.CREATE_RESET_LOCKOUT_WORK_ORDER, Caller.Customer, (call, model) =>
            {
                Customer customer = call.Customer;
                Account account = customer.Account;
                if (account.IsLegacyLockoutExists)
                {
                    return ApiHost.Fail(AppConstant.RESET_LOCKOUT_INPROGRESS_LEGACY);
                }
                if (account.ResetLockoutStatus != (int)AppConstant.ResetLockoutStatus.InLockout)
                {
                    return ApiHost.Fail("Your account is not in lockout.");
                }
                AccountStatement charge = call.Store.Post(customer, "Lockout reset work order", customer.LockoutCost, "Charge");
                account.IsLegacyLockoutExists = true;
                account.ResetLockoutStatus = (int)AppConstant.ResetLockoutStatus.Pending;
                return ApiHost.Ok(new ResetLockoutWorkorderResponseModel { CustomerID = customer.CustomerID, CustomerTransactionID = int.Parse(charge.Reference, CultureInfo.InvariantCulture), IsWorkOrderCreated = true }, "Your lockout reset has been ordered.");
            });

            app.Post<NotificationsModel>(store, AppConstant.NOTIFICATION_LIST, Caller.Customer, (call, model) =>
                ApiHost.Ok(new NotificationsResponseModel { CustomerID = call.Customer.CustomerID, getNotificationLists = call.Customer.Notifications.OrderBy(n => n.CreateDate).ToList() }));

            app.Post<List<NotificationStatusModel>>(store, AppConstant.NOTIFICATION_STATUS, Caller.User, (call, model) =>
            {
                bool updated = false;
                foreach (NotificationStatusModel status in model ?? new List<NotificationStatusModel>())
                {
                    Notification notification = call.Store.CustomersOf(call.User).SelectMany(c => c.Notifications)
                        .FirstOrDefault(n => n.NotificationQueueID.ToString(CultureInfo.InvariantCulture) == status.NotificationQueueID);
                    if (notification != null)
                    {
                        notification.StatusCode = Math.Max(notification.StatusCode, status.Read != null ? Notice.Read : Notice.Delivered);
                        updated = true;
                    }
                }
                return updated ? ApiHost.Ok(new NotificationStatusResponseModel { IsUpdated = true }) : ApiHost.Fail("Notification not found.");
            });

            app.Post<NotificationTokenModel>(store, AppConstant.FCM_PUSH_NOTIFICATION_TOKEN, Caller.User, (call, model) =>
            {
                if (string.IsNullOrEmpty(model.DeviceID) || string.IsNullOrEmpty(model.Token))
                {
                    return ApiHost.Fail("Device and token are required.");
                }
                Device device = DeviceOf(call.User, model.DeviceID);
                device.Token = model.Token;
                device.DeviceOS = model.DeviceOS;
                return ApiHost.Ok(new NotificationTokenResponseModel { IsUpdated = true });
            });

            app.Post<NotificationSubscribeModel>(store, AppConstant.NOTIFICATION_SUBSCRIBE, Caller.User, (call, model) =>
            {
                DeviceOf(call.User, model.DeviceID).IsSubscribed = model.IsSubscribed;
                return ApiHost.Ok(new NotificationSubscribeResponseModel { IsSubscribed = model.IsSubscribed }, model.IsSubscribed ? "You will receive notifications." : "You will no longer receive notifications.");
            });

            // A read: the request carries the same model as subscribe, but changes nothing.
            app.Post<NotificationSubscribeModel>(store, AppConstant.GET_CUSTOMER_PREFRENCE, Caller.User, (call, model) =>
                ApiHost.Ok(new NotificationSubscribeResponseModel { IsSubscribed = !call.User.Devices.TryGetValue(model.DeviceID ?? string.Empty, out Device device) || device.IsSubscribed }));
        }

        static Device DeviceOf(User user, string deviceId)
        {
            deviceId ??= string.Empty;
            if (!user.Devices.TryGetValue(deviceId, out Device device))
            {
                device = new Device();
                user.Devices[deviceId] = device;
            }
            return device;
        }

        static GetLockoutDetailsResponse LockoutDetails(Customer customer, User user)
        {
            Account account = customer.Account;
            return new GetLockoutDetailsResponse
            {
                CustomerID = customer.CustomerID,
                FirstName = user.FirstName,
                LastName = user.LastName,
                EmailAddress = user.EmailAddress,
                PhoneNumber = account.PhoneNumber,
                RegulatoryState = account.RegulatoryState,
                LockoutStatus = account.ResetLockoutStatus,
                LockoutReason = "Violation",
                LockoutDate = DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                LockoutRequestedDate = DateTime.Now,
                LockoutProcessedDate = DateTime.Now
            };
        }
    }
}

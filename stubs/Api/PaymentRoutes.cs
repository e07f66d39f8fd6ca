// Stand-in for the company's REST API: payments, statements, and plain stand-ins for the hosted pages
// of the payment and signing services (pay with another card, update the card, sign the lease).
// A hosted page is finished when its done URL is opened; the URLs carry the markers the app watches
// for ("successfully", "cancelled", "updated", "home.aspx").
using System.Globalization;
using System.Net;
using Fenlanex;
using FenlaNex;

namespace FenlanexApi
{
    public static class PaymentRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            app.Post<PaymentModel>(store, AppConstant.PAYMENT_SERVICES, Caller.Customer, (call, model) =>
            {
                Account account = call.Customer.Account;
                decimal amount;
                if (model.PayOtherAmount || (!model.PayInFull && !model.PayDueAmount))
                {
                    decimal.TryParse(model.Amount, NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
                }
                else
                {
                    amount = model.PayInFull ? account.TotalDue : account.AccountBalance;
                }
                if (amount <= 0)
                {
                    return ApiHost.Fail(AppConstant.PLEASE_ENTER_VALID_AMOUNT);
                }
                if (account.MaxPayment > 0 && amount > account.MaxPayment)
                {
                    return ApiHost.Fail("The amount is more than the maximum payment of $" + account.MaxPayment.ToString("0.00", CultureInfo.InvariantCulture) + ".");
                }
                if (model.PaymentWithDifferentCard)
                {
                    string ticket = NewTicket(call.Store, new Ticket { Kind = "Payment", Customer = call.Customer, Amount = amount, EnrollAutoPay = model.EnrollAutoPay });
                    return ApiHost.Ok(new PaymentResponseModel { PaymentUrl = call.BaseUrl + "/Hosted/Payment/" + ticket }, AppConstant.TAKINGYOU_PAYMENT);
                }
                if (string.IsNullOrEmpty(account.CreditCardLastFour) || account.CardExpirationDate.Date < DateTime.Today)
                {
                    return ApiHost.Fail("There is no valid card on file. Please pay with a different card.");
                }
                AccountStatement payment = Pay(call.Store, call.Customer, amount, account.CreditCardLastFour);
                if (model.EnrollAutoPay)
                {
                    account.PaymentType = "Auto-Credit Card";
                }
                return ApiHost.Ok(new PaymentResponseModel { TransactionStatus = 1, TransactionID = payment.Reference, TransactionMessage = AppConstant.PAYMENT_WAS_SUCCESSFULLY }, AppConstant.PAYMENT_WAS_SUCCESSFULLY);
            });

            app.Post<UpdatePaymentModel>(store, AppConstant.UPDATE_PAYMENT_SERVICES, Caller.Customer, (call, model) =>
            {
                string ticket = NewTicket(call.Store, new Ticket { Kind = "UpdateCard", Customer = call.Customer });
                return ApiHost.Ok(new UpdatePaymentResponseModel { PaymentUrl = call.BaseUrl + "/Hosted/UpdateCard/" + ticket }, AppConstant.TAKINGYOU_UPDATE_PAYMENT);
            });

            app.Post<TransactionHistotryModel>(store, AppConstant.ACCOUNT_STATEMENT_SERVICES, Caller.Customer, (call, model) =>
            {
                string digits = new string((model.Duration ?? string.Empty).Where(char.IsDigit).ToArray());
                if (digits.Length == 0 && string.IsNullOrWhiteSpace(model.Duration))
                {
                    return ApiHost.Fail("Please select duration");
                }
                // A duration with no number in it ("All") lists everything.
                DateTime from = digits.Length == 0 ? DateTime.MinValue : DateTime.Today.AddDays(-int.Parse(digits, CultureInfo.InvariantCulture));
                return ApiHost.Ok(new TransectionHistoryResponseModel { AccountStatements = Statements(call.Customer).Where(s => s.StatementDate >= from).OrderByDescending(s => s.StatementDate).ToList() });
            });

            app.MapGet("/Hosted/{kind}/{ticket}", (string kind, string ticket) =>
            {
                lock (store)
                {
                    if (!store.Tickets.TryGetValue(ticket, out Ticket found) || found.Kind != kind)
                    {
                        return AuthRoutes.Page("Not found", "<p>This page has expired.</p>");
                    }
                    string here = "/Hosted/" + kind + "/" + ticket + "/";
                    switch (kind)
                    {
                        case "Payment":
                            return AuthRoutes.Page("Secure payment", "<p>Amount: $" + found.Amount.ToString("0.00", CultureInfo.InvariantCulture) + "</p>"
                                + "<form action=\"" + here + "successfully\">Card number <input name=\"CardNumber\" value=\"4242424242424242\"> <button>Pay</button></form>"
                                + "<p><a href=\"" + here + "cancelled\">Cancel</a></p>");
                        case "UpdateCard":
                            return AuthRoutes.Page("Update card", "<form action=\"" + here + "updated\">Card number <input name=\"CardNumber\" value=\"4242424242424242\"> <button>Save</button></form>"
                                + "<p><a href=\"" + here + "cancelled\">Cancel</a></p>");
                        default:
                            return AuthRoutes.Page("Sign your lease", "<p>" + WebUtility.HtmlEncode(found.Lease.LeaseDescription) + " lease, ending " + found.Lease.LeaseEndDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "</p>"
                                + "<p><a href=\"" + here + "home.aspx\">Sign</a> <a href=\"" + here + "login.aspx\">Not now</a></p>");
                    }
                }
            });

            app.MapGet("/Hosted/{kind}/{ticket}/{outcome}", (string kind, string ticket, string outcome, string cardNumber) =>
            {
                lock (store)
                {
                    if (!store.Tickets.Remove(ticket, out Ticket found) || found.Kind != kind)
                    {
                        return AuthRoutes.Page("Not found", "<p>This page has expired.</p>");
                    }
                    Account account = found.Customer.Account;
                    string lastFour = cardNumber != null && cardNumber.Length >= 4 ? cardNumber.Substring(cardNumber.Length - 4) : "4242";
                    if (kind == "Payment" && outcome == AppConstant.URL_SUCCESS)
                    {
                        Pay(store, found.Customer, found.Amount, lastFour);
                        if (found.EnrollAutoPay)
                        {
                            SetCard(account, lastFour);
                        }
                        return AuthRoutes.Page("Payment", "<p>Your payment was processed successfully.</p>");
                    }
                    if (kind == "UpdateCard" && outcome == AppConstant.URL_UPDATED)
                    {
                        SetCard(account, lastFour);
                        return AuthRoutes.Page("Update card", "<p>Your card was updated.</p>");
                    }
                    if (kind == "Sign" && outcome == AppConstant.URL_DOCUMENT)
                    {
                        found.Lease.IsLeaseReceived = true;
                        return AuthRoutes.Page("Sign your lease", "<p>" + AppConstant.SUCCESS_SIGN_LEASE + "</p>");
                    }
                    return AuthRoutes.Page("Cancelled", "<p>" + AppConstant.TRANSACTION_HAS_BEEN_CANCELLED + "</p>");
                }
            });
        }

        /// <summary>
        /// Keeps a hosted-page ticket and returns its id.
        /// </summary>
        public static string NewTicket(Store store, Ticket ticket)
        {
            string id = Guid.NewGuid().ToString("N");
            store.Tickets[id] = ticket;
            return id;
        }

        static AccountStatement Pay(Store store, Customer customer, decimal amount, string lastFour)
        {
            return store.Post(customer, "Payment - card ending " + lastFour, -amount, "Payment");
        }

        static void SetCard(Account account, string lastFour)
        {
            account.CreditCardLastFour = lastFour;
            account.CreditCardNumber = "XXXXXXXXXXXX" + lastFour;
            account.CardExpirationDate = new DateTime(DateTime.Today.Year + 3, DateTime.Today.Month, 1);
            account.PaymentType = "Auto-Credit Card";
        }

        /// <summary>
        /// The statement lines with the running balance and the customer's details filled in; the
        /// balance after the newest line is the account's balance now.
        /// </summary>
        static List<AccountStatement> Statements(Customer customer)
        {
            List<AccountStatement> lines = customer.Statements.OrderBy(s => s.StatementDate).ToList();
            decimal balance = customer.Account.AccountBalance;
            CustomerAddressResponse address = customer.Address;
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                AccountStatement line = lines[i];
                line.AmountBalance = balance;
                line.CurrentBalancedue = customer.Account.AccountBalance;
                line.CustomerID = customer.CustomerID;
                line.CustomerName = customer.DisplayName();
                line.CustomerAddress = address.AddressLine1 + ", " + address.City + ", " + address.StateCode + " " + address.PostalCode;
                line.NextCalibration = customer.Account.NextCalibrationDate;
                balance = balance - line.Charge + line.Credit;
            }
            return lines;
        }
    }
}

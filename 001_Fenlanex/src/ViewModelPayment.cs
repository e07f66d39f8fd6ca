/*
 * Loads the signed-in account for the payment screen, submits payments, and builds due-date,
 * payment-cycle and card-expiry text from that account. PaymentServiceCall checks connectivity,
 * stores the payment model and hands it to ValidationPayment. Its validationEvent either reports
 * the validation message or posts the stored model, and the service's ServiceEvent fills
 * PaymentAPIResponse before OperationEvent is raised. PaymentUrl and TransactionID read from that
 * response, so they only have values after a reply. The message helpers read Account, which
 * GetDashboardData sets.
 */
using System;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ViewModelPayment
    {
        //fields
        private readonly ValidationPayment _validationPayment;
        /// <summary>
        /// Holds the model between validation and the post; a later PaymentServiceCall overwrites
        /// it, so the post sends whichever model was stored last.
        /// </summary>
        private PaymentModel _paymentModel;
        private readonly PaymentServices _paymentServices;

        //properties
        public Response<PaymentResponseModel> PaymentAPIResponse { get; set; }
        //events
        public event EventHandler<OperationEventArgs> OperationEvent;

        //constructor
        public ViewModelPayment()
        {
            _validationPayment = new ValidationPayment();
            // Validation results arrive through this event, and that is what drives the actual
            // post.
            _validationPayment.validationEvent += ValidationPayment_validationEventAsync;
            _paymentServices = new PaymentServices();
            _paymentServices.ServiceEvent += PaymentServices_serviceEvent;
        }

        public Account Account { get; set; }

        /// <summary>
        /// GetDashboardData
        /// </summary>
        public void GetDashboardData()
        {
            var _accountDB = new AccountDB();
            Account = _accountDB.Account;

            // && binds tighter than ||, so this reads as (non-null and pre-install) or (non-null
            // and post-install).
            if (Account != null && Account.IsPreInstall || Account != null && Account.IsPostInstall)
            {
                // Both balances are zeroed on the loaded Account object for pre-install and
                // post-install accounts.
                Account.TotalDue = 0;
                Account.AccountBalance = 0;
            }
        }

        /// <summary>
        /// PaymentServiceCall
        /// </summary>
        /// <param name="paymentModelData"></param>
        public void PaymentServiceCall(PaymentModel paymentModelData, Account account)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                _paymentModel = paymentModelData;
                // The account argument goes to validation only; it is not stored, and the post
                // sends _paymentModel alone.
                _validationPayment.PaymentValidation(_paymentModel, account);
            }
            else
            {
                // Offline is reported with operation value 3 and result 1.
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        /// <summary>
        /// ValidationPayment_validationEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ValidationPayment_validationEventAsync(object sender, ValidationEventArgs e)
        {
            // Result 0 from validation leads to the post; otherwise the validation message is
            // reported with operation value 0 and result 1.
            if (e.Result == 0)
            {
                await ServiceCallAsync();
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, e.Message, 0, 1);
            }
        }

        /// <summary>
        /// ServiceCallAsync
        /// </summary>
        /// <returns></returns>
        public async Task ServiceCallAsync()
        {
            await _paymentServices.PostPayment(_paymentModel, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// PaymentServices_serviceEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PaymentServices_serviceEvent(object sender, ServiceEventArgs e)
        {
            // Stored before the event so PaymentUrl and TransactionID reflect this reply when
            // subscribers read them.
            PaymentAPIResponse = _paymentServices.ApiResponse;
            EventInvoke.Instance.SetViewModelEventArg(OperationEvent, e.Message, 1, e.Result);
        }

        /// <summary>
        /// property PaymentUrl value
        /// </summary>
        public string PaymentUrl
        {
            get
            {
                // Throws if read before any reply, while PaymentAPIResponse is still null. Returns
                // null when DATA is missing or the URL is empty.
                if (PaymentAPIResponse.DATA != null && !string.IsNullOrEmpty(PaymentAPIResponse.DATA.PaymentUrl))
                {
                    return PaymentAPIResponse.DATA.PaymentUrl;
                }
                return null;
            }
        }

        /// <summary>
        /// property TransactionID value
        /// </summary>
        public string TransactionID
        {
            get
            {
                // Same rules as PaymentUrl: it returns null when DATA is missing or the ID is
                // empty.
                if (PaymentAPIResponse.DATA != null && !string.IsNullOrEmpty(PaymentAPIResponse.DATA.TransactionID))
                {
                    return PaymentAPIResponse.DATA.TransactionID;
                }
                return null;
            }
        }

        /// <summary>
        /// SetCardExpiryMessage
        /// </summary>
        /// <returns></returns>
        public string SetCardExpiryMessage()
        {
            try
            {
                if (Account != null)
                {
                    var cardExpirationDate = Account.CardExpirationDate;
                    // A date equal to DateTime.MinValue is treated as no card on file, which gives
                    // null.
                    if (cardExpirationDate.Date != DateTime.MinValue.Date)
                    {
                        // AddMonths clamps to the last day of the month, so an expiry on the 31st
                        // after a 30-day month gives a window that starts on the 30th.
                        var minusOneMonthDate = cardExpirationDate.AddMonths(-1);
                        // Both ends are inclusive: dates from one month before expiry through the
                        // expiry itself show the upcoming-expiry text. Later dates fall to the
                        // expired branch, and earlier dates return null.
                        if (DateTime.Today >= minusOneMonthDate && DateTime.Today <= cardExpirationDate)
                        {
                            return "Card expires on " + cardExpirationDate.ToString(AppConstant.DATEFORMAT_MMYYYY) + ". Please update.";
                        }
                        else if (DateTime.Today > cardExpirationDate)
                        {
                            return "Expired or declined auto-pay card on file. Please update.";
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Any exception during the checks yields the expired-card message rather than
                // null.
                return "Expired or declined auto-pay card on file. Please update.";
            }

        }

        public string GetPaymentDueDate()
        {
            if (Account != null)
            {
                // Formatted with AppConstant.DATEFORMAT_MMDDYYYY; null is returned only when no
                // Account is loaded.
                return Account.NextPaymentDueDate.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
            }
            return null;
        }

        public string GetPaymentCycle()
        {
            if (Account != null && !string.IsNullOrEmpty(Account.PaymentFrequency))
            {
                // For example, PaymentFrequency "Monthly" yields PAYMENT_CYCLE + "monthly.". With
                // no frequency, the bare prefix is returned without a period.
                return AppConstant.PAYMENT_CYCLE + Account.PaymentFrequency.ToLower() + ".";
            }

            return AppConstant.PAYMENT_CYCLE;
        }
    }
}

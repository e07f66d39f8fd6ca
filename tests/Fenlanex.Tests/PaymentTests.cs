using System;
using FenlaNex;
using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// Pay (card on file, another card through the secure page), update the auto-pay card and
    /// account activity, run on the device against the replacement API; then the payment rules a
    /// user can trip.
    /// </summary>
    public class PaymentTests
    {
        /// <summary>
        /// Signs the user in and opens Pay from the drawer.
        /// </summary>
        static StandIn.Device OpenPayment(string email = "jane.doe@example.com")
        {
            StandIn.Device device = AppDevice.SignIn(email);
            device.Execute("menu nav_item_payment");
            return device;
        }

        /// <summary>
        /// Chooses the Nth vehicle in the profile's vehicle list, then opens Pay.
        /// </summary>
        static void OpenPaymentForVehicle(StandIn.Device device, int row)
        {
            // The vehicle is picked from the dialog opened from the profile, and Pay is opened
            // only afterwards so that it shows that vehicle's account.
            device.Execute("menu nav_item_profile");
            device.Execute("tap linear_layout_vehicle");
            device.Execute("select recyclerViewDialogVehical " + row);
            device.Execute("menu nav_item_payment");
        }

        /// <summary>
        /// The device follows the open web view's address on to the given outcome page.
        /// </summary>
        static string Navigate(StandIn.Device device, string outcome)
        {
            // The outcome is appended to whatever address the secure page opened on; without a
            // webView on screen the cast yields null and reading Url throws.
            string url = ((Android.Webkit.WebView)device.Find("webView")).Url;
            return device.Execute("web " + url + "/" + outcome);
        }

        [Fact]
        public void PayInFullWithTheCardOnFileShowsSuccessAndTheNewBalance()
        {
            StandIn.Device device = OpenPayment();
            // The full balance is 89; paying it with the stored card shows the attention dialog
            // with the success text, and once the dialog is closed the balance reads 0.
            Assert.Equal("89", device.Text("textViewPayInFullAmount"));
            device.Execute("tap linearLayoutPayinFull");
            device.Execute("tap linearLayoutPayWithExistCard");
            Assert.Contains("-- dialog DialogFragmentAttention", device.Execute("tap buttonPaymentNow"));
            Assert.Equal(AppConstant.PAYMENT_WAS_SUCCESSFULLY, device.Text("textViewDialogMessage"));
            device.Execute("tap imageViewDialogClose");
            Assert.Equal("0", device.Text("textViewPayInFullAmount"));
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// Pay and account activity act on the vehicle chosen in the profile, not on the user's first account.
        /// </summary>
        [Fact]
        public void PaymentActsOnTheSelectedVehicleOnly()
        {
            StandIn.Device device = AppDevice.SignIn("jane.doe@example.com");
            // Row 1 is a second vehicle with its own balance: paying 10.00 leaves 35, so it owed
            // 45, and its history shows the credit.
            OpenPaymentForVehicle(device, 1);
            device.Execute("tap linearLayoutPayOtherAmount");
            device.Execute("type edittextPayAmount 10.00");
            device.Execute("tap linearLayoutPayWithExistCard");
            device.Execute("tap buttonPaymentNow");
            device.Execute("tap imageViewDialogClose");
            Assert.Equal("35", device.Text("textViewPayInFullAmount"));
            Assert.Contains("Credit $10.00  Balance $35.00", device.Execute("tap textViewHistory"));

            // Back on row 0 the balance is still 89, and even its widest listed time frame has no
            // 10.00 credit.
            OpenPaymentForVehicle(device, 0);
            Assert.Equal("89", device.Text("textViewPayInFullAmount"));
            device.Execute("tap textViewHistory");
            string screen = device.Execute("select spinner_days 4");
            Assert.Contains("recycler_view_transection_history RecyclerView 5 rows", screen);
            Assert.DoesNotContain("Credit $10.00", screen);
        }

        /// <summary>
        /// A successful 25.00 payment takes 89 down to 64; a cancelled one leaves 89.
        /// </summary>
        [Theory]
        [InlineData("successfully", "Payment was successful.", "64")]
        [InlineData("cancelled", "Payment has been cancelled.", "89")]
        public void PayWithAnotherCardGoesThroughTheSecurePage(string outcome, string toast, string balanceDue)
        {
            StandIn.Device device = OpenPayment();
            device.Execute("tap linearLayoutPayOtherAmount");
            device.Execute("type edittextPayAmount 25.00");
            device.Execute("tap linearLayoutPaywithdifercard");
            device.Execute("tap linearLayoutOtp");
            // Pay now opens the secure payment page instead of paying directly, and Navigate then
            // stands in for that page finishing.
            Assert.Contains("[FragmentMakePayment]", device.Execute("tap buttonPaymentNow"));

            string screen = Navigate(device, outcome);
            Assert.Contains("PaymentFragment", screen);
            Assert.Contains("toast: " + toast, screen);
            Assert.Equal(balanceDue, device.Text("textViewPayInFullAmount"));
            // The outcome comes back as a toast on the Payment screen, with no attention dialog.
            Assert.Null(device.Find("textViewDialogMessage"));
        }

        [Fact]
        public void PreInstallAccountSeesPayNowDisabledWithTheReason()
        {
            // This account's payment is disabled: the reason is shown and Pay now cannot be
            // pressed.
            StandIn.Device device = OpenPayment("pat.pending@example.com");
            Assert.Equal(AppConstant.MSG_DISABLE_PAYMENT, device.Text("textViewErrorMessage"));
            Assert.False(device.Find("buttonPaymentNow").Enabled);
        }

        [Fact]
        public void UpdateTheAutoPayCardThroughTheSecurePage()
        {
            StandIn.Device device = OpenPayment();
            Assert.Equal("Card ending in 1111", device.Text("textViewLast4Digit"));
            device.Execute("tap linearLayoutUpdatePayment");
            // Updating asks for confirmation first, and only the positive answer opens the secure
            // update page.
            Assert.Contains("[FragmentUpdatePaymentInfo]", device.Execute("dialog positive"));

            // The outcome page carries the new card number, and the screen then shows its last
            // four digits, 5556 in place of 1111.
            string screen = Navigate(device, "updated?CardNumber=4000056655665556");
            Assert.Contains("toast: " + AppConstant.PAYMENT_DETAILS_HAVE_BEEN_UPDATED, screen);
            Assert.Equal("Card ending in 5556", device.Text("textViewLast4Digit"));
        }

        [Theory]
        [InlineData(10, "Card expires on ")]
        [InlineData(-10, "Expired or declined auto-pay card on file. Please update.")]
        [InlineData(100, null)]
        public void CardExpiryWarningFollowsTheCardDate(int days, string warning)
        {
            // The view model is built directly with only a card expiry date, 10 days ahead, 10
            // days past, or 100 days ahead.
            ViewModelPayment viewModel = new ViewModelPayment { Account = new Account { CardExpirationDate = DateTime.Today.AddDays(days) } };
            string message = viewModel.SetCardExpiryMessage();
            // 100 days ahead gives no warning at all, while 10 days ahead gives the expiring text
            // and 10 days past the expired one.
            if (warning == null)
            {
                Assert.Null(message);
                return;
            }
            Assert.StartsWith(warning, message);
        }

        [Theory]
        [InlineData("jane.doe@example.com", 4, "5 rows")]
        [InlineData("sam.inactive@example.com", 0, null)]
        public void AccountActivityListsTheLinesOfTheTimeFrameOrNone(string email, int timeFrame, string rows)
        {
            // The active account's time frame 4 lists 5 rows, including the 75.00 installation
            // fee; the inactive account shows no list at all.
            StandIn.Device device = OpenPayment(email);
            device.Execute("tap textViewHistory");
            string screen = device.Execute("select spinner_days " + timeFrame);
            if (rows == null)
            {
                Assert.Null(device.Find("recycler_view_transection_history"));
                return;
            }
            Assert.Contains("recycler_view_transection_history RecyclerView " + rows, screen);
            Assert.Contains("Installation fee  Charge $75.00  Credit $0.00  Balance $75.00", screen);
        }

        /// <summary>
        /// Steps are played before Pay now; the first row has none. The last row pays the full 89
        /// and closes the dialog, so the second pay-in-full attempt has nothing due and gets the
        /// correct-amount message.
        /// </summary>
        [Theory]
        [InlineData("Please select payment amount and option.")]
        [InlineData("Please enter amount", "tap linearLayoutPayOtherAmount")]
        [InlineData("Please enter valid amount", "tap linearLayoutPayOtherAmount", "type edittextPayAmount 0")]
        [InlineData("Please enter valid amount", "tap linearLayoutPayOtherAmount", "type edittextPayAmount .")]
        [InlineData("Please select payment option.", "tap linearLayoutPayinFull")]
        [InlineData("Please select option for pay with a diffrent card.", "tap linearLayoutPayinFull", "tap linearLayoutPaywithdifercard")]
        [InlineData("Please select the correct amount to proceed further", "tap linearLayoutPayinFull", "tap linearLayoutPayWithExistCard",
            "tap buttonPaymentNow", "tap imageViewDialogClose", "tap linearLayoutPayinFull", "tap linearLayoutPayWithExistCard")]
        public void PayNowRefusesAnIncompleteChoice(string message, params string[] steps)
        {
            StandIn.Device device = OpenPayment();
            foreach (string step in steps)
            {
                device.Execute(step);
            }
            device.Execute("tap buttonPaymentNow");
            // Each refusal is shown as a dialog message, checked by exact text.
            Assert.Equal(message, device.Text("textViewDialogMessage"));
        }
    }
}

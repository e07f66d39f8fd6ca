/*
 * Walks the device-removal flow and the maintenance report on a signed-in device through helpers
 * that build on each other: OpenRemoval opens the removal tile, Upload picks and sends a file, and
 * PayAndSchedule uses both and then pays through the payment WebView. NewFile writes zero-filled
 * files so a test can set the name and the exact size the upload checks see. Date helpers drive
 * the picker dialog and format expected dates the way the screens show them. The theories change
 * one input at a time and check the toast or dialog text that Execute returns.
 */
using System;
using System.IO;
using FenlaNex;
using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// Device removal (the steps, the form, the upload, paying or requesting the removal, the
    /// appointment) and the vehicle maintenance report, run on the device against the replacement
    /// API; then the checks a user can trip on these screens.
    /// </summary>
    public class RemovalAndMaintenanceTests
    {
        /// <summary>
        /// The customer whose removal is approved; owes $89.50 plus the $25 closing fee.
        /// </summary>
        const string Removal = "una.unsigned@example.com";

        /// <summary>
        /// Writes a file of the given size for the device's file picker.
        /// </summary>
        static string NewFile(string name, int size)
        {
            // Each call gets its own GUID folder ("N" format has no hyphens), so reused names such
            // as release.pdf never collide across tests.
            string folder = Path.Combine(Path.GetTempPath(), "fenlanex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            // The content is all zeros; only the name and the byte count matter to the picker and
            // upload checks.
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        /// <summary>
        /// Signs the removal customer in and opens the "Device Removal" info tile.
        /// </summary>
        static StandIn.Device OpenRemoval()
        {
            StandIn.Device device = AppDevice.SignIn(Removal);
            // Row index 1 of the news list is the removal tile, and the later commands act on its
            // question list.
            device.Execute("select rvNews 1");
            return device;
        }

        /// <summary>
        /// Picks the file in question 3 and uploads it.
        /// </summary>
        static string Upload(StandIn.Device device, string path)
        {
            // Order matters: question 3 is expanded, pick sets the file the picker will hand back,
            // choose-file opens the picker, and only then is upload tapped.
            device.Execute("tap textViewQuestion3");
            device.Execute("pick " + path);
            device.Execute("tap textViewChooseFile");
            // The upload screen text is returned so callers can check its toast.
            return device.Execute("tap buttonUpload");
        }

        /// <summary>
        /// Uploads a document, pays the removal balance on the secure page and lands on scheduling.
        /// </summary>
        static StandIn.Device PayAndSchedule()
        {
            StandIn.Device device = OpenRemoval();
            Upload(device, NewFile("release.pdf", 2048));
            device.Execute("tap buttonPayNow");
            // Moving the payment WebView to URL_SUCCESS under its own URL is what the app treats
            // as a finished payment, and it then shows the scheduling screen.
            string url = ((Android.Webkit.WebView)device.Find("webView")).Url;
            device.Execute("web " + url + "/" + AppConstant.URL_SUCCESS);
            return device;
        }

        /// <summary>
        /// Moves the open date picker to the given date and accepts it.
        /// </summary>
        static string PickDate(StandIn.Device device, DateTime date)
        {
            ((Android.App.DatePickerDialog)device.CurrentDialog).UpdateDate(date.Year, date.Month - 1, date.Day);
            // DatePickerDialog.UpdateDate counts months from zero, which is why the month was
            // lowered by one before the positive button commits the date.
            return device.Execute("dialog positive");
        }

        /// <summary>
        /// Formats today plus the given days with the app's date format, so the expected texts
        /// match the screens; a negative number gives a past day.
        /// </summary>
        static string Day(int days) => DateTime.Today.AddDays(days).ToString(AppConstant.DATEFORMAT_MMDDYYYY);

        [Fact]
        public void PrepareRemovalReadsTheStepsDownloadsTheFormUploadsAndSignsTheLease()
        {
            StandIn.Device device = OpenRemoval();
            Assert.Equal("Choose your removal date", device.Text("textViewQuestion6"));
            device.Execute("tap textViewQuestion1");
            // The download saves GAForm.pdf in the public Downloads folder, and the file must
            // start with the %PDF header.
            Assert.Contains("toast: Document saved.", device.Execute("tap buttonDownload"));
            string form = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath, "GAForm.pdf");
            Assert.StartsWith("%PDF", File.ReadAllText(form));

            // A 200 KB file uploads, and tapping upload again without a new pick gives the
            // "already uploaded" toast, spelled as the app shows it.
            Assert.Contains("toast: Document uploaded successfully", Upload(device, NewFile("release.pdf", 200 * 1024)));
            Assert.Contains("toast: File alredy uploaded.", device.Execute("tap buttonUpload"));

            device.Execute("tap textViewQuestion5");
            Assert.Contains("[FragmentViewSignLease]", device.Execute("tap buttonLeaseSign"));
            string url = ((Android.Webkit.WebView)device.Find("webView")).Url;
            // Moving the signing WebView to URL_DOCUMENT returns to DeInstallFragment.
            Assert.Contains("[DeInstallFragment]", device.Execute("web " + url + "/" + AppConstant.URL_DOCUMENT));
            device.Execute("tap textViewQuestion3");
            // The uploaded file name is still shown after the trip through signing.
            Assert.Equal("release.pdf", device.Text("textViewFileName"));
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void PayTheRemovalBalanceThenRequestTheRemovalOnAChosenDate()
        {
            StandIn.Device device = OpenRemoval();
            device.Execute("tap textViewQuestion6");
            // The total is 89.50 owed plus the 25 closing fee, 114.50, shown as "$114.5" with no
            // trailing zero.
            Assert.Equal("$114.5", device.Text("textViewTotalAmountToRemove"));
            Upload(device, NewFile("release.pdf", 2048));
            Assert.Contains("[FragmentMakePayment]", device.Execute("tap buttonPayNow"));
            string url = ((Android.Webkit.WebView)device.Find("webView")).Url;
            string screen = device.Execute("web " + url + "/" + AppConstant.URL_SUCCESS);
            Assert.Contains("[ServiceCenterRemovalFragment]", screen);
            Assert.Contains("toast: " + AppConstant.PAYMENT_WAS_SUCCESSFULLY, screen);

            device.Execute("menu menu_dashboard");
            device.Execute("select rvNews 1");
            // After payment the same button reads "Request Removal" and the total drops to $0.
            Assert.Equal("Request Removal", device.Text("buttonPayNow"));
            device.Execute("tap textViewQuestion6");
            Assert.Equal("$0", device.Text("textViewTotalAmountToRemove"));
            device.Execute("tap textViewRemoveDate");
            PickDate(device, DateTime.Today.AddDays(9));
            Upload(device, NewFile("release.pdf", 2048));
            // Requesting removal on today plus 9 days fills both appointment dates with that day.
            Assert.Contains("[ServiceCenterRemovalFragment]", device.Execute("tap buttonPayNow"));
            Assert.Equal(Day(9), device.Text("textViewFirstDate"));
            Assert.Equal(Day(9), device.Text("textViewSecondDate"));
        }

        [Fact]
        public void ScheduleTheRemovalAppointmentAndReturnToTheDashboard()
        {
            StandIn.Device device = PayAndSchedule();
            // The address and city texts start with ": ", and the address keeps a trailing space.
            Assert.Equal(": 300 Young St ", device.Text("textViewAddress"));
            Assert.Equal(": Dallas", device.Text("textViewCity"));
            // Before any choice, the second date defaults to tomorrow.
            Assert.Equal(Day(1), device.Text("textViewSecondDate"));

            device.Execute("tap textViewFirstDate");
            PickDate(device, DateTime.Today.AddDays(4));
            Assert.Equal(Day(4), device.Text("textViewFirstDate"));
            // Picking a first date clears the second date.
            Assert.Equal(string.Empty, device.Text("textViewSecondDate"));
            device.Execute("tap textViewSecondDate");
            // Accepting the picker as opened sets the second date to the chosen first date, today
            // plus 4.
            device.Execute("dialog positive");
            Assert.Equal(Day(4), device.Text("textViewSecondDate"));
            device.Execute("tap textViewSecondTime");
            // Accepting the time picker unchanged shows 12:00 AM.
            device.Execute("dialog positive");
            Assert.Equal("12:00 AM", device.Text("textViewSecondTime"));

            device.Execute("tap radioButtonEmail");
            device.Execute("type editTextEmail una.unsigned@example.com");
            // The email contact type needs an address typed before submit sends the request.
            Assert.Contains("Your removal request has been sent to Dallas Interlock Center.", device.Execute("tap buttonSubmit"));
            Assert.Contains("[HomeFragment]", device.Execute("dialog positive"));
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void ReportVehicleMaintenanceAndOpenTheStateInstructions()
        {
            StandIn.Device device = AppDevice.SignIn(Removal);
            device.Execute("tap cvReportMaintenance");
            device.Execute("type edit_repair_center Joe's Garage");
            device.Execute("type edittext_phone_number 5550103000");
            device.Execute("tap text_view_start_date_value");
            device.Execute("dialog positive");
            device.Execute("tap text_view_end_date_value");
            device.Execute("dialog positive");
            device.Execute("select spinner_repair_type 3");
            device.Execute("type edit_text_description Replaced the starter motor.");
            Assert.Contains("Your vehicle maintenance report has been received.", device.Execute("tap button_submit"));
            device.Execute("dialog positive");
            // After a successful report the form is cleared, so the repair center field is empty.
            Assert.Equal(string.Empty, device.Text("edit_repair_center"));

            // The instruction link opens the state instructions PDF in the PDF viewer.
            Assert.Contains("[PDFFragment]", device.Execute("tap textview_linktext"));
            Assert.Equal("Vehicle Maintenance Instructions.pdf", device.Text("textViewFileName"));
            Assert.Empty(device.Errors);
        }

        [Theory]
        [InlineData("notes.gif", 10, "Only Image or Doc file type is allowed.")]
        [InlineData("scan.pdf", 3 * 1024 * 1024, "The document must be smaller than 3 MB.")]
        [InlineData(null, 0, "Please choose a document to upload.")]
        public void UploadTakesOnlyDocumentsUnderThreeMegabytes(string name, int size, string toast)
        {
            StandIn.Device device = OpenRemoval();
            device.Execute("tap textViewQuestion3");
            if (name != null)
            {
                device.Execute("pick " + NewFile(name, size));
                Assert.Contains("toast: " + toast, device.Execute("tap textViewChooseFile"));
                // A rejected file is never shown by name, so the upload that follows reports that
                // nothing was chosen, which is why the expected toast is swapped.
                Assert.Null(device.Find("textViewFileName"));
                toast = "Please choose a document to upload.";
            }
            Assert.Contains("toast: " + toast, device.Execute("tap buttonUpload"));
        }

        [Fact]
        public void PayNowAsksForTheUploadFirst()
        {
            StandIn.Device device = OpenRemoval();
            // Paying before any upload shows a toast and stays on DeInstallFragment with the
            // upload button still present.
            string screen = device.Execute("tap buttonPayNow");
            Assert.Contains("toast: Please upload the required document before you continue.", screen);
            Assert.Contains("[DeInstallFragment]", screen);
            Assert.NotNull(device.Find("buttonUpload"));
        }

        [Fact]
        public void RemovalIsRefusedWithTheServerMessageWhenNotEligible()
        {
            StandIn.Device device = AppDevice.SignIn("sam.inactive@example.com");
            device.Execute("tap buttonDialogAction");
            device.Execute("select rvNews 1");
            // The inactive account sees the Dialog_User_Is_Not_Active text and has no pay button
            // at all.
            Assert.Equal(AppConstant.Dialog_User_Is_Not_Active, device.Text("textViewNotEligibleMessage"));
            Assert.Null(device.Find("buttonPayNow"));
        }

        [Theory]
        [InlineData(null, null, "Please select contact type")]
        [InlineData("Phone", "", "Please enter phone number")]
        [InlineData("Phone", "555010", "Please enter valid phone number")]
        [InlineData("Email", "", "Email can not be empty.")]
        [InlineData("Email", "una.unsigned@", "Please enter a valid email address.")]
        public void RemovalAppointmentNeedsAValidContact(string contact, string value, string message)
        {
            StandIn.Device device = PayAndSchedule();
            if (contact != null)
            {
                // Widget ids are built from the row, for example "Phone" gives radioButtonPhone
                // and editTextPhone; a null contact submits with no type chosen.
                device.Execute("tap radioButton" + contact);
                device.Execute("type editText" + contact + " " + value);
            }
            string screen = device.Execute("tap buttonSubmit");
            // Validation failures appear as the message TextView of a dialog, and dismissing it
            // keeps the scheduling screen.
            Assert.Contains("android:Message TextView \"" + message + "\"", screen);
            Assert.Contains("[ServiceCenterRemovalFragment]", device.Execute("dialog positive"));
        }

        [Theory]
        [InlineData("name", "type edit_repair_center  ", "Please enter repair center name.")]
        [InlineData("phone", null, "Please enter repair center phone no.")]
        [InlineData("phone", "type edittext_phone_number 555010", "Please enter valid phone no.")]
        [InlineData("start", null, "Please select start date.")]
        [InlineData("end", null, "Please select end date.")]
        [InlineData("type", null, "Please select repair type.")]
        [InlineData("description", "type edit_text_description  ", "Please enter description.")]
        public void MaintenanceReportNeedsEveryField(string skip, string instead, string message)
        {
            StandIn.Device device = AppDevice.SignIn(Removal);
            device.Execute("tap cvReportMaintenance");
            // The first entry of each step is its key, and the remaining entries are the commands
            // that fill that field.
            string[][] steps =
            {
                new[] { "name", "type edit_repair_center Joe's Garage" },
                new[] { "phone", "type edittext_phone_number 5550103000" },
                new[] { "start", "tap text_view_start_date_value", "dialog positive" },
                new[] { "end", "tap text_view_end_date_value", "dialog positive" },
                new[] { "type", "select spinner_repair_type 3" },
                new[] { "description", "type edit_text_description Replaced the starter motor." }
            };
            foreach (string[] step in steps)
            {
                // The loop condition skips every command of the step whose key equals skip, so
                // exactly one field stays unfilled.
                for (int i = 1; i < step.Length && step[0] != skip; i++)
                {
                    device.Execute(step[i]);
                }
            }
            // Some rows then fill the skipped field with a bad value, such as a command ending in
            // spaces or a six-digit phone, instead of leaving it unfilled.
            if (instead != null)
            {
                device.Execute(instead);
            }
            Assert.Contains("android:Message TextView \"" + message + "\"", device.Execute("tap button_submit"));
        }
    }
}

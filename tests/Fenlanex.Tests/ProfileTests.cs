/*
 * Drives the profile, lease extension and service-center screens through a signed-in device: each
 * UI test sends text commands to Execute and checks the returned screen text, widget text, Find
 * results and the Errors list. A command is a verb followed by a widget id and an optional
 * argument, such as a typed value or a row index. Each command acts on whatever screen the one
 * before it left, so the order of commands inside a test matters. The last three theories use no
 * device and call the state filter and the lease view-model directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenlaNex;
using Fenlanex;
using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// Profile (view, address, DUI contacts, vehicle, password, lease PDF), lease extension and
    /// change of service center, run on the device against the replacement API; then the rules
    /// these screens rest on.
    /// </summary>
    public class ProfileTests
    {
        /// <summary>
        /// Signs the user in and opens the profile from the drawer.
        /// </summary>
        static StandIn.Device OpenProfile()
        {
            // Every test builds its own device through this helper or SignIn, so no test depends
            // on the screen state another left behind.
            StandIn.Device device = AppDevice.SignIn("jane.doe@example.com");
            // A menu command picks a drawer item by id, and later commands then act on the profile
            // fragment.
            device.Execute("menu nav_item_profile");
            return device;
        }

        [Fact]
        public void ProfileShowsNameIdAddressVehicleAndTogglesTheContacts()
        {
            StandIn.Device device = OpenProfile();
            // The expected texts are the seeded values for this account, including the "Customer
            // Id: " and "Viewing-" prefixes the screen adds.
            Assert.Equal("Jane Doe", device.Text("textview_customer_name"));
            Assert.Equal("Customer Id: 100101", device.Text("textview_customerid"));
            Assert.Contains("1200 Main St", device.Text("textview_address"));
            Assert.Equal("Viewing-2018 Ford F-150", device.Text("textview_vehicle"));

            // The first tap expands the DUI section, so the detail layout can be found; the second
            // tap collapses it, and Find then returns null.
            device.Execute("tap linear_layout_important_dui_phonebook");
            Assert.NotNull(device.Find("linear_layout_important_dui_phonebook"));
            Assert.NotNull(device.Find("linear_layout_important_dui_phonebook_detail"));
            Assert.Equal("(214) 555-0150", device.Text("edittext_attorneyphonenumber"));
            device.Execute("tap linear_layout_important_dui_phonebook");
            Assert.Null(device.Find("linear_layout_important_dui_phonebook_detail"));
            // Errors stays empty only if nothing went wrong while the section was toggled and
            // read.
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void ViewLeaseOpensTheLeasePdf()
        {
            StandIn.Device device = OpenProfile();
            device.Execute("tap linear_layout_view_lease");
            // The trailing 0 picks the first lease row, and the returned screen text names the
            // fragment now shown.
            string screen = device.Execute("tap buttonViewLease 0");
            Assert.Contains("PDFFragment", screen);
            Assert.Equal("Original.pdf", device.Text("textViewFileName"));
            // The path shown must exist on disk, so the PDF was actually written out rather than
            // only named.
            Assert.True(File.Exists(device.Text("textViewFilePath")));
        }

        [Fact]
        public void EditAddressSavesAndShowsTheNewAddress()
        {
            StandIn.Device device = OpenProfile();
            // Only the first address line and the zip code are retyped; the other fields keep
            // their loaded values.
            device.Execute("tap image_view_edit_address");
            device.Execute("type edit_edit_address1 77 Oak Ave");
            device.Execute("type edit_edit_postalcode 75202");
            string screen = device.Execute("tap button_address_save");
            Assert.Contains("Address has been updated successfully.", screen);
            // The success dialog has to be dismissed before the profile text shows the new
            // address.
            device.Execute("dialog positive");
            Assert.Contains("77 Oak Ave", device.Text("textview_address"));
            Assert.Contains("75202", device.Text("textview_address"));

            device.Execute("tap image_view_edit_address");
            // A state code that does not match the saved zip opens an update-address dialog
            // instead of saving, and its action button brings up the out-of-state message.
            device.Execute("type edit_edit_State fl");
            screen = device.Execute("tap button_address_save");
            Assert.Contains("DailogeFragmentUpdateAddress", screen);
            screen = device.Execute("tap buttonDialogAction");
            Assert.Contains("\"The zip code you have entered is out of state.\"", screen);
        }

        [Fact]
        public void EditDuiContactsSavesThem()
        {
            StandIn.Device device = OpenProfile();
            device.Execute("tap linear_layout_important_dui_phonebook");
            device.Execute("tap image_view_edit_dui_contact");
            device.Execute("type edittext_attorneyphonenumber 5551234567");
            // Ten typed digits read back as (555) 123-4567, so the field formats the number as it
            // is entered.
            Assert.Equal("(555) 123-4567", device.Text("edittext_attorneyphonenumber"));
            string screen = device.Execute("tap button_dui_save");
            Assert.Contains("DUI contacts has been updated successfully.", screen);
            device.Execute("dialog positive");
            // After a save the field is disabled again, which means the edit mode has closed.
            Assert.False(device.Find("edittext_attorneyphonenumber").Enabled);

            // Going home and back reloads the profile, which shows the number was stored and not
            // just left on screen.
            device.Execute("menu nav_home");
            device.Execute("menu nav_item_profile");
            device.Execute("tap linear_layout_important_dui_phonebook");
            Assert.Equal("(555) 123-4567", device.Text("edittext_attorneyphonenumber"));
        }

        [Fact]
        public void SwitchVehicleReloadsTheDashboardForIt()
        {
            StandIn.Device device = OpenProfile();
            string screen = device.Execute("tap linear_layout_vehicle");
            Assert.Contains("DailogFragmentVehical", screen);
            // Row index 1 is the second vehicle; picking it returns to HomeFragment, whose header
            // then shows that vehicle and its center.
            screen = device.Execute("select recyclerViewDialogVehical 1");
            Assert.Contains("HomeFragment", screen);
            Assert.Equal("2015 Honda Civic", device.Text("textViewEquipmentName"));
            Assert.Equal("Fort Worth Interlock", device.Text("tvCenterName"));
        }

        [Fact]
        public void ChangePasswordFromProfileLogsOut()
        {
            StandIn.Device device = OpenProfile();
            device.Execute("tap linear_layout_change_password");
            device.Execute("type edittext_newpassword NewSecret1!");
            device.Execute("type edittext_confirm_password NewSecret1!");
            string screen = device.Execute("tap buttonchangepassword_find_service");
            Assert.Contains("Password has been changed successfully.", screen);
            device.Execute("dialog positive");
            // Once the success dialog is dismissed the login activity is current, so a password
            // change ends the session.
            Assert.Equal("LoginActivity", device.CurrentActivity.GetType().Name);
        }

        [Fact]
        public void ExtendLeaseThenSignTheExtension()
        {
            // This account is inactive, so sign-in first shows a notice whose action button must
            // be tapped before the action button at index 1 can be reached.
            StandIn.Device device = AppDevice.SignIn("sam.inactive@example.com");
            device.Execute("tap buttonDialogAction");
            device.Execute("tap buttonAction 1");
            // Spinner index 12 opens DialogFragmentLeaseExtention instead of setting an end date,
            // and its action button closes it again.
            string screen = device.Execute("select spinner_days 12");
            Assert.Contains("DialogFragmentLeaseExtention", screen);
            device.Execute("tap buttonDialogAction");

            device.Execute("select spinner_days 2");
            // The expected end is today minus 10 days plus three months, so spinner index 2 adds
            // three months to a lease end ten days back, formatted with DATEFORMAT_MMDDYYYY.
            string newEnd = DateTime.Today.AddDays(-10).AddMonths(3).ToString(AppConstant.DATEFORMAT_MMDDYYYY);
            Assert.Equal(newEnd, device.Text("textview_lease_end_date"));
            screen = device.Execute("tap button_extend_lease");
            Assert.Contains("Your lease has been extended.", screen);

            screen = device.Execute("tap buttonDialogAction");
            Assert.Contains("FragmentViewSignLease", screen);
            // Signing runs in a WebView, and moving it to home.aspx under its own URL is what
            // makes the app show SUCCESS_SIGN_LEASE.
            string url = ((Android.Webkit.WebView)device.Find("webView")).Url;
            screen = device.Execute("web " + url + "/home.aspx");
            Assert.Contains(AppConstant.SUCCESS_SIGN_LEASE, screen);

            device.Execute("menu nav_item_profile");
            device.Execute("tap linear_layout_view_lease");
            // After signing, the lease list shows an entry containing "Extension".
            Assert.Contains("Extension", device.Execute("screen"));
        }

        [Fact]
        public void ChangeServiceCenterSetsTheChosenCenter()
        {
            StandIn.Device device = AppDevice.SignIn("jane.doe@example.com");
            device.Execute("tap imgChangeServiceCenter");
            device.Execute("type etEnterZip 77002");
            device.Execute("tap imgSearch");
            // Searching the zip code lists the matching center, and tapping its first direction
            // row returns a navigation query that names the center's street.
            Assert.Equal("Houston Interlock", device.Text("textViewRowCenterName"));
            Assert.Contains("google.navigation:q=800 Travis St", device.Execute("tap linearLayoutRowDirection 0"));

            // A row must be selected before the default button has a center to save.
            device.Execute("select rvSearchResult 0");
            string screen = device.Execute("tap btnSetAdefault");
            Assert.Contains("Your service center has been updated to Houston Interlock.", screen);
            device.Execute("dialog positive");
            // The dashboard header shows the new center once the dialog is dismissed.
            Assert.Equal("Houston Interlock", device.Text("tvCenterName"));
        }

        [Theory]
        [InlineData("edit_edit_address1", "", "Please enter address")]
        [InlineData("edit_edit_City", "", "Please enter city")]
        [InlineData("edit_edit_postalcode", "1234", "Please enter valid zip code.")]
        [InlineData("edit_edit_postalcode", "12a45", "Please enter valid zip code.")]
        [InlineData("edit_edit_postalcode", "-1234", "Please enter valid zip code.")]
        [InlineData("edit_edit_postalcode", "+1234", "Please enter valid zip code.")]
        [InlineData("edit_edit_postalcode", " 1234", "Please enter valid zip code.")]
        [InlineData("edit_edit_postalcode", "01234", "Address has been updated successfully.")]
        public void AddressChecks(string field, string value, string message)
        {
            // Each row changes one field and leaves the rest as loaded, so only that field's rule
            // can fail; the zip rows show that four digits, a letter, a sign or a leading space
            // are rejected, while "01234" passes.
            StandIn.Device device = OpenProfile();
            device.Execute("tap image_view_edit_address");
            device.Execute("type " + field + " " + value);
            // Wrapping the message in quotes means the whole message text has to appear as a
            // quoted string in the screen output.
            Assert.Contains("\"" + message + "\"", device.Execute("tap button_address_save"));
            Assert.Empty(device.Errors);
        }

        [Theory]
        [InlineData("edittext_attorneyphonenumber", "555123", "Please enter valid Attorney phone number")]
        [InlineData("edittext_attorneyemail", "law@", "Please enter valid Attorney email")]
        [InlineData("edittext_othercompanyphonenumber", "555", "Please enter valid Other Phone Number")]
        public void DuiContactChecks(string field, string value, string message)
        {
            // A six-digit attorney phone, an email with no domain after the @ and a three-digit
            // other phone each fail their own check.
            StandIn.Device device = OpenProfile();
            device.Execute("tap linear_layout_important_dui_phonebook");
            device.Execute("tap image_view_edit_dui_contact");
            device.Execute("type " + field + " " + value);
            Assert.Contains(message, device.Execute("tap button_dui_save"));
        }

        /// <summary>
        /// Each failure is shown as itself, never with the success wording, and the screen stays.
        /// </summary>
        [Theory]
        [InlineData("type etEnterZip 98101|tap imgSearch", "You cannot set your service center to a different state.")]
        [InlineData("type etEnterZip 12a45|tap imgSearch", "Please enter valid zip code.")]
        [InlineData("select rvSearchResult 1|airplane on|tap btnSetAdefault", "Not connected to internet")]
        public void ChangeServiceCenterChecks(string commands, string message)
        {
            // The commands are split on '|' and run in order; screen keeps only the last command's
            // output, which is what gets checked.
            StandIn.Device device = AppDevice.SignIn("jane.doe@example.com");
            device.Execute("tap imgChangeServiceCenter");
            string screen = null;
            foreach (string command in commands.Split('|'))
            {
                screen = device.Execute(command);
            }
            Assert.Contains(message, screen);
            // A failure must not carry the success wording as well; the third row turns on
            // airplane mode right before saving, so the save fails on connectivity.
            Assert.DoesNotContain("has been updated", screen);
            device.Execute("dialog positive");
            // Dismissing the error leaves the change-service-center screen open.
            Assert.Contains("ChangeServiceCenterFragment", device.Execute("screen"));
        }

        [Theory]
        [InlineData(true, false, false, "TX")]
        [InlineData(false, true, true, "TX,WA")]
        [InlineData(false, false, false, "TX,WA,CO")]
        public void ServiceCenterStateFilter(bool onlyInState, bool outOfState, bool leaseStateRestrictions, string states)
        {
            // The regulatory state (TX) and the lease state (WA) differ, so the flags decide
            // whether WA and the unrelated CO are kept.
            Account account = new Account
            {
                RegulatoryState = "TX",
                LeaseState = "WA",
                DoesAllowOnlyInStateServicing = onlyInState,
                DoesAllowOutOfStateServicing = outOfState,
                DoesAllowServicingWithLeaseStateRestrictions = leaseStateRestrictions
            };
            // The three centers are the same except for their state, so only the state can decide
            // which ones are kept.
            List<ServiceCenter> centers = new[] { "TX", "WA", "CO" }.Select(s => new ServiceCenter { StateCode = s, City = "C", PostalCode = "12345" }).ToList();
            // The result of StateCritaria.Check is passed in together with the account, and the
            // kept centers keep their input order in the joined string.
            List<ServiceCenter> kept = new ChangeServiceCenterManager().GetStateList(centers, new StateCritaria().Check(account), account);
            Assert.Equal(states, string.Join(",", kept.Select(c => c.StateCode)));
        }

        /// <summary>
        /// The new end date adds the months chosen to the last received lease's end, but always
        /// lands past today plus 10 days; MonthValue tells the screen how many months that took.
        /// </summary>
        [Theory]
        [InlineData(10, 1, 1)]
        [InlineData(10, 12, 12)]
        [InlineData(100, 1, 4)]
        [InlineData(-100, 3, 3)]
        public void NewLeaseEndDateFromTheMonthsChosen(int daysSinceEnd, int months, int monthsUsed)
        {
            // Worked case: the end is 100 days ago and 1 month is chosen; one to three months
            // still leave the date behind today plus 10 days, and four months land about 20 days
            // ahead, so monthsUsed is 4.
            DateTime end = DateTime.Today.AddDays(-daysSinceEnd);
            // Only the first lease is received, and the expected dates are all built from its end,
            // so the later lease that was not received does not move the result.
            ViewModelExtendLease viewModel = new ViewModelExtendLease
            {
                CustomerLeaseListResponse = new List<CustomerLease>
                {
                    new CustomerLease { LeaseBeginDate = end.AddDays(-365), LeaseEndDate = end, IsLeaseReceived = true },
                    new CustomerLease { LeaseBeginDate = end.AddDays(1), LeaseEndDate = end.AddDays(90), IsLeaseReceived = false }
                }
            };
            Assert.Equal(end.AddMonths(monthsUsed).ToString(AppConstant.DATEFORMAT_MMDDYYYY), viewModel.GetNewLeaseEndDateByAddingMonths(months));
            // MonthValue must report the months actually used, not the months passed in.
            Assert.Equal(monthsUsed, viewModel.MonthValue);
        }
    }
}

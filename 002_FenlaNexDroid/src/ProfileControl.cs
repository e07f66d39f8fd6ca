/*
 * Gathers the widgets of the profile screen into public fields so screen code can reach them
 * without repeated lookups. The constructor only keeps the root view; SetReference then finds each
 * widget by resource id, covering the lease list, vehicle, address editing, DUI contact book and
 * password change sections with their icons and save and cancel buttons. All fields stay null
 * until SetReference has run, so it must be called before any of them are used, and the view
 * passed in must already hold the inflated layout.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    public class ProfileControl
    {
        public View ViewRef;
        /// <summary>
        /// Containers for the lease, vehicle, DUI contacts and password sections; the parent, list
        /// and detail layouts are separate views, each looked up by its own id.
        /// </summary>
        public LinearLayout LinearLayoutViewLease, LinearLayoutViewLeaseParent, LinearLayoutVehicle, LinearLayoutImportantDUI, LinearLayoutChangePassword, LinearLayoutChangePasswordDetail, LinearLayoutViewLeaseList, LinearLayoutImportantDUIContacts;
        public LinearLayout LinearLayoutChangeAddress, LinearLayoutDisplayAddress;
        public LinearLayout LinearLayoutButtonSaveCancle;
        public TextView TextViewCustomerID, TextViewAddress;
        /// <summary>
        /// Address edit boxes filled from the edit_edit_* ids; the address shown outside editing
        /// lives in TextViewAddress.
        /// </summary>
        public EditText EditTextEditAdresss1, EditTextEditAdresss2, EditTextCity, EditTextEditPostalCode;
        public EditText EditTextNewPassword, EditTextConfirmPassword;
        public EditText EditTextEditState;
        public TextView TextViewVehicle,TextviewName;
        public TextView TextViewChangePassword;
        public TextView TextViewImportantDUIContacts;
        /// <summary>
        /// Icons beside the section headers, including the edit icons for the address and the DUI
        /// contacts.
        /// </summary>
        public ImageView ImageViewEditAddress, ImageViewViewLease, ImageViewVehicle, ImageViewImportantDUIContacts, ImageViewEditDUIContact, ImageViewChangePassword;
        public Button ButtonAddressCancel, ButtonAddressSave;
        public Button ButtonDuiCancle, ButtonDuiSave;
        public Button ButtonChangepasswordCancle, ButtonChangepasswordSave;
        public ViewSwitcher ViewSwitcherAddress;
        public ScrollView ScrollViewProfile;
        public Android.Support.V7.Widget.RecyclerView RecyclerViewViewLease;
        /// <summary>
        /// DUI contact book fields, grouped as name, phone number and email for the attorney, SR22
        /// insurance company, DUI assessment center and other contact.
        /// </summary>
        public EditText EdittextAttorneryName, EdittextAttorneyPhoneNumber, EdittextAttorneyEmail, EdittextSR22InsuranceCompany, EdittextSR22InsuranceCompanyPhoneNumber, EdittextSR22InsuranceCompanyEmail;
        public EditText EdittextDUIAssessmentCenterName, EdittextDUIAssessmentCenterPhoneNumber, EdittextDUIAssessmentCenterEmail, EdittextOtherName, EdittextOtherPhoneNumber, EdittextOtherEmail;
        public TextView TextViewLease;
        public ProfileControl(View view)
        {
            this.ViewRef = view;
        }

        public void SetReference()
        {
            // Casting null gives null, so an id missing from the layout leaves the field null here
            // and only shows up later as a null reference when used, while a view of another type
            // makes the cast throw at once.
            ImageViewEditAddress = (ImageView)this.ViewRef.FindViewById(Resource.Id.image_view_edit_address);
            ImageViewEditDUIContact = (ImageView)this.ViewRef.FindViewById(Resource.Id.image_view_edit_dui_contact);
            ImageViewChangePassword = (ImageView)this.ViewRef.FindViewById(Resource.Id.image_view_change_password);
            ImageViewViewLease = (ImageView)this.ViewRef.FindViewById(Resource.Id.image_view_view_lease);
            ImageViewVehicle = (ImageView)this.ViewRef.FindViewById(Resource.Id.image_view_vehicle);
            ImageViewImportantDUIContacts = (ImageView)this.ViewRef.FindViewById(Resource.Id.image_view_important_dui_phone_book_icon);

            ButtonAddressCancel = (Button)this.ViewRef.FindViewById(Resource.Id.button_address_cancle);
            ButtonAddressSave = (Button)this.ViewRef.FindViewById(Resource.Id.button_address_save);
            ButtonDuiCancle = (Button)this.ViewRef.FindViewById(Resource.Id.button_dui_cancle);
            ButtonDuiSave = (Button)this.ViewRef.FindViewById(Resource.Id.button_dui_save);
            ButtonChangepasswordCancle = (Button)this.ViewRef.FindViewById(Resource.Id.button_changepassword_cancle);
            // ButtonChangepasswordSave is read from the buttonchangepassword_find_service id.
            ButtonChangepasswordSave = (Button)this.ViewRef.FindViewById(Resource.Id.buttonchangepassword_find_service);

            LinearLayoutImportantDUIContacts = (LinearLayout)this.ViewRef.FindViewById(Resource.Id.linear_layout_important_dui_phonebook_detail);
            LinearLayoutVehicle = (LinearLayout)this.ViewRef.FindViewById(Resource.Id.linear_layout_vehicle);
            LinearLayoutChangeAddress = (LinearLayout)this.ViewRef.FindViewById(Resource.Id.linear_layout_change_address);
            LinearLayoutDisplayAddress = (LinearLayout)this.ViewRef.FindViewById(Resource.Id.linear_Layout_display_address);
            LinearLayoutButtonSaveCancle = (LinearLayout)this.ViewRef.FindViewById(Resource.Id.linear_layout_button_save_cancle);

            // LinearLayoutVehicle is looked up again below from the same linear_layout_vehicle id,
            // so it ends up holding the same view.
            this.LinearLayoutViewLease = ViewRef.FindViewById<LinearLayout>(Resource.Id.linear_layout_view_lease);
            this.LinearLayoutViewLeaseParent = ViewRef.FindViewById<LinearLayout>(Resource.Id.linear_layout_view_lease_parent);
            this.LinearLayoutViewLeaseList = ViewRef.FindViewById<LinearLayout>(Resource.Id.linear_layout_view_lease_list);
            this.LinearLayoutVehicle = ViewRef.FindViewById<LinearLayout>(Resource.Id.linear_layout_vehicle);
            this.LinearLayoutImportantDUI = ViewRef.FindViewById<LinearLayout>(Resource.Id.linear_layout_important_dui_phonebook);
            this.LinearLayoutChangePassword = ViewRef.FindViewById<LinearLayout>(Resource.Id.linear_layout_change_password);
            this.LinearLayoutChangePasswordDetail = ViewRef.FindViewById<LinearLayout>(Resource.Id.linear_layout_change_password_detail);
            this.RecyclerViewViewLease = ViewRef.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.recycler_view_view_lease);
            this.ScrollViewProfile = ViewRef.FindViewById<ScrollView>(Resource.Id.scrollview_profile);

            this.ViewSwitcherAddress = (ViewSwitcher)this.ViewRef.FindViewById(Resource.Id.viewswitcher_address);
            // With this off, children in the GONE state are left out of measuring, so the switcher
            // sizes to the child it is showing rather than to the larger of its children.
            this.ViewSwitcherAddress.SetMeasureAllChildren(false);

            EdittextAttorneryName = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_attorneryname);
            EdittextAttorneyPhoneNumber = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_attorneyphonenumber);
            EdittextAttorneyEmail = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_attorneyemail);

            EdittextDUIAssessmentCenterName = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_duiAssessmentCenterName);
            EdittextDUIAssessmentCenterPhoneNumber = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_duiAssessmentCenterPhonenumber);
            EdittextDUIAssessmentCenterEmail = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_duiAssessmentCenterEmail);

            EdittextSR22InsuranceCompany = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_sr22insurancecompany);
            EdittextSR22InsuranceCompanyPhoneNumber = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_sr22insurancecompanyphonenumber);
            EdittextSR22InsuranceCompanyEmail = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_sr22insurancecompanyemail);

            EdittextOtherName = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_othercompanyname);
            EdittextOtherPhoneNumber = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_othercompanyphonenumber);
            EdittextOtherEmail = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_othercompanyemail);

            // Both password boxes are read here; any comparison of their contents is left to the
            // screen code.
            this.EditTextNewPassword = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_newpassword);
            this.EditTextConfirmPassword = (EditText)this.ViewRef.FindViewById(Resource.Id.edittext_confirm_password);

            // Header and display text views; TextviewName and TextViewCustomerID show the customer
            // while the others label the sections.
            this.TextViewCustomerID = (TextView)this.ViewRef.FindViewById(Resource.Id.textview_customerid);
            this.TextviewName = (TextView)this.ViewRef.FindViewById(Resource.Id.textview_customer_name);
            this.TextViewVehicle = (TextView)this.ViewRef.FindViewById(Resource.Id.textview_vehicle);
            this.TextViewLease = (TextView)this.ViewRef.FindViewById(Resource.Id.textview_lease);
            this.TextViewImportantDUIContacts = (TextView)this.ViewRef.FindViewById(Resource.Id.textview_important_dui_phonebook);
            this.TextViewChangePassword = (TextView)this.ViewRef.FindViewById(Resource.Id.textview_change_password);
            this.TextViewAddress = (TextView)this.ViewRef.FindViewById(Resource.Id.textview_address);

            this.EditTextEditAdresss1 = (EditText)this.ViewRef.FindViewById(Resource.Id.edit_edit_address1);
            this.EditTextEditAdresss2 = (EditText)this.ViewRef.FindViewById(Resource.Id.edit_edit_address2);
            this.EditTextCity = (EditText)this.ViewRef.FindViewById(Resource.Id.edit_edit_City);
            this.EditTextEditState = (EditText)this.ViewRef.FindViewById(Resource.Id.edit_edit_State);
            this.EditTextEditPostalCode = (EditText)this.ViewRef.FindViewById(Resource.Id.edit_edit_postalcode);
        }
    }
}

/*
 * Collects the widgets of the vehicle maintenance report form: repair center name, phone number,
 * start and end date text views, description, repair type spinner, submit button and three info
 * text views. The constructor keeps only the root view; SetReference fills the fields by resource
 * id with the generic FindViewById<T>, so they are null until it runs.
 */
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using FenlaNex.Droid.Utility;

namespace FenlaNex.Droid
{
    public class ReportVehicleMaintenanceControl
    {
        public View ViewRef;
        public EditText editTextNameOfRepairCenter;
        public EditText editTextPhoneNumber;
        public TextView textViewStartDate;
        public TextView textViewEndDate;
        public EditText editTextDescription;
        public CustomSpinner spinnerRepairType;
        public Button buttonSubmit;
        public TextView textViewImportant, textViewLinkText, textViewActivationInstructions;
        public ReportVehicleMaintenanceControl(View view)
        {
            this.ViewRef = view;
        }

        public void SetReference()
        {
            this.editTextNameOfRepairCenter = this.ViewRef.FindViewById<EditText>(Resource.Id.edit_repair_center);
            this.editTextPhoneNumber = this.ViewRef.FindViewById<EditText>(Resource.Id.edittext_phone_number);
            // The dates are TextViews rather than edit boxes and come from the *_value ids.
            this.textViewStartDate = this.ViewRef.FindViewById<TextView>(Resource.Id.text_view_start_date_value);
            this.textViewEndDate = this.ViewRef.FindViewById<TextView>(Resource.Id.text_view_end_date_value);
            this.editTextDescription = this.ViewRef.FindViewById<EditText>(Resource.Id.edit_text_description);
            this.buttonSubmit = this.ViewRef.FindViewById<Button>(Resource.Id.button_submit);
            this.spinnerRepairType = this.ViewRef.FindViewById<CustomSpinner>(Resource.Id.spinner_repair_type);
            this.textViewImportant = this.ViewRef.FindViewById<TextView>(Resource.Id.textview_important);
            this.textViewLinkText = this.ViewRef.FindViewById<TextView>(Resource.Id.textview_linktext);
            this.textViewActivationInstructions = this.ViewRef.FindViewById<TextView>(Resource.Id.textview_activation_instructions);
        }
    }
}

/*
 * Copies the twelve DUI contact strings from one CustomerDuiInformationResponse into the matching
 * EditText fields of a ProfileControl. The constructor only stores the response and the control;
 * BindDUIContact does all the work. Every control field it touches is dereferenced, so the
 * ProfileControl's widget references must already be set before the call.
 */
namespace FenlaNex.Droid
{
    /// <summary>
    /// Puts the DUI contacts from the profile reply in the profile screen's contact fields. The
    /// phone fields format themselves as their text changes.
    /// </summary>
    public class BindBindDUIContact
    {
        //fields
        readonly CustomerDuiInformationResponse _customerDuiInformationResponse;
        /// <summary>
        /// A shared ProfileControl whose fields are overwritten, not copied.
        /// </summary>
        readonly ProfileControl _control;

        public BindBindDUIContact(CustomerDuiInformationResponse customerDuiInformationResponse, ProfileControl control)
        {
            _customerDuiInformationResponse = customerDuiInformationResponse;
            _control = control;
        }

        public void BindDUIContact()
        {
            // The contacts come in four groups of name, phone and e-mail: attorney, assessment
            // center, SR22 insurance and other.
            _control.EdittextAttorneryName.Text = _customerDuiInformationResponse.AttorneyName;
            _control.EdittextAttorneyPhoneNumber.Text = _customerDuiInformationResponse.AttorneyPhoneNumber;
            _control.EdittextAttorneyEmail.Text = _customerDuiInformationResponse.AttorneyEmailAddress;
            _control.EdittextDUIAssessmentCenterName.Text = _customerDuiInformationResponse.DUIAssessmentCenterName;
            _control.EdittextDUIAssessmentCenterPhoneNumber.Text = _customerDuiInformationResponse.DUIAssessmentCenterPhoneNumber;
            _control.EdittextDUIAssessmentCenterEmail.Text = _customerDuiInformationResponse.DUIAssessmentCenterEmailAddress;
            // The SR22 "company" fields receive the response's agent values.
            _control.EdittextSR22InsuranceCompany.Text = _customerDuiInformationResponse.SR22InsuranceAgentName;
            _control.EdittextSR22InsuranceCompanyPhoneNumber.Text = _customerDuiInformationResponse.SR22InsuranceAgentPhoneNumber;
            _control.EdittextSR22InsuranceCompanyEmail.Text = _customerDuiInformationResponse.SR22InsuranceAgentEmailAddress;
            _control.EdittextOtherName.Text = _customerDuiInformationResponse.OtherName;
            _control.EdittextOtherPhoneNumber.Text = _customerDuiInformationResponse.OtherPhoneNumber;
            _control.EdittextOtherEmail.Text = _customerDuiInformationResponse.OtherEmailAddress;
        }
    }
}

namespace FenlaNex
{
    /// <summary>
    /// The update dui contact model.
    /// </summary>
    public class UpdateDuiContactModel
    {
        /// <summary>
        /// Gets or sets the attorney name. 
        /// </summary>
        public string AttorneyName { get; set; }

        /// <summary>
        /// Gets or sets the sr22 insurance agent name.
        /// </summary>
        public string SR22InsuranceAgentName { get; set; }

        /// <summary>
        /// Gets or sets the dui assessment center name.
        /// </summary>
        public string DUIAssessmentCenterName { get; set; }

        /// <summary>
        /// Gets or sets the other name.
        /// </summary>
        public string OtherName { get; set; }

        /// <summary>
        /// Gets or sets the attorney phone number.
        /// </summary>
        public string AttorneyPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the sr22 insurance agent phone number.
        /// </summary>
        public string SR22InsuranceAgentPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the dui assessment center phone number.
        /// </summary>
        public string DUIAssessmentCenterPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the other phone number.
        /// </summary>
        public string OtherPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the attorney email address.
        /// </summary>
        public string AttorneyEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the sr22 insurance agent email address.
        /// </summary>
        public string SR22InsuranceAgentEmailAddress { get; set; }
        
        /// <summary>
        /// Gets or sets the dui assessment email address. 
        /// </summary>
        public string DUIAssessmentCenterEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the other email address.
        /// </summary> 
        public string OtherEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the policy renewal date.
        /// </summary>
        public string PolicyRenewalDate { get; set; }
    }
}

namespace FenlaNex
{
    using System;

    /// <summary>
    /// The update customer lockout model.
    /// </summary>
    public class UpdateCustomerLockoutModel
    {
        /// <summary>
        /// Gets or sets the called from.
        /// </summary>
        public int CalledFrom { get; set; } = 0;

        /// <summary>
        /// Gets or sets the ignition lock status.
        /// </summary>
        public int LockoutStatus { get; set; }

        /// <summary>
        /// Gets or sets the lock out cost.
        /// </summary>
        public decimal LockoutCost { get; set; }

        /// <summary>
        /// Gets or sets the lockout  reason.
        /// </summary>
        public string LockoutReason { get; set; }

        /// <summary>
        /// Gets or sets the lockout additional reason.
        /// </summary>
        public string LockoutAdditionalReason { get; set; }

        /// <summary>
        /// Gets or sets the lockout date.
        /// </summary>
        public DateTime LockoutDate { get; set; }

        /// <summary>
        /// Gets or sets the logs review request.
        /// </summary>
        public int LogsReviewRequested { get; set; }
    }
}

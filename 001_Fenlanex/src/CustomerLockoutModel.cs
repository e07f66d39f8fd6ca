/*
 * Shapes lockout data: a request that carries only a CalledFrom number, and a combined response
 * that nests the lockout details, the lockout fee and the outcome of an update as three separate
 * objects. A nested property whose JSON is missing or null stays null, so check each one before
 * use.
 */
using System;
using Newtonsoft.Json;

namespace FenlaNex
{

    /// <summary>
    /// Customer lockout model.
    /// </summary>
    public class CustomerLockoutModel
    {

        public int CalledFrom { get; set; }
    }

    /// <summary>
    /// Customer reset lockout response model.
    /// </summary>
    public class CustomerResetLockoutResponseModel
    {
        public GetLockoutDetailsResponse GetLockoutDetailsResponse { get; set; }

        public LockoutFeeResponse LockoutFeeResponse { get; set; }

        public UpdateLockoutDetailsResponse UpdateLockoutDetailsResponse { get; set; }
    }

    public class GetLockoutDetailsResponse
    {

        public bool LogsReviewRequested { get; set; }

        /// <summary>
        /// Like LockoutCost, this is a decimal, which keeps rates and amounts exact in base ten:
        /// 0.1m + 0.2m is exactly 0.3m.
        /// </summary>
        public decimal SalesTaxRate { get; set; }

        public string LockoutAdditionalReason { get; set; }

        public string LockoutReason { get; set; }

        public int LockoutStatus { get; set; }

        /// <summary>
        /// DateTime is a value type, so a date missing from the JSON is left at DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime LockoutExpirationDate { get; set; }

        public DateTime LockoutProcessedDate { get; set; }

        public DateTime UnitExpirationDate { get; set; }

        public string PhoneNumber { get; set; }

		public string RegulatoryState { get; set; }

        public string LockoutDate { get; set; }

        public string EmailAddress { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public int CustomerID { get; set; }

        public int ServiceCenterGroup { get; set; }

        public DateTime LockoutRequestedDate { get; set; }
    }

    /// <summary>
    /// Lockout fee response.
    /// </summary>
    public class LockoutFeeResponse
    {
        public decimal LockoutCost { get; set; }
    }

    /// <summary>
    /// Update lockout details response.
    /// </summary>
    public class UpdateLockoutDetailsResponse
    {
        public bool ResetSuccessful { get; set; }
    }
}

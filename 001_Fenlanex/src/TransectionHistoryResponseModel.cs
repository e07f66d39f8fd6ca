namespace FenlaNex
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The Transaction History Response Model.
    /// </summary>
    public class TransectionHistoryResponseModel
    {
        /// <summary>
        /// Gets or sets the account Statements.
        /// </summary>
        public List<AccountStatement> AccountStatements { get; set; }
    }

    /// <summary>
    /// The Account Statement.
    /// </summary>
    public class AccountStatement
    {
        /// <summary>
        /// Gets or sets the amount balance.
        /// </summary>
        public decimal AmountBalance { get; set; }

        /// <summary>
        /// Gets or sets the statement description.
        /// </summary>
        public string StatementDescription { get; set; }

        /// <summary>
        /// Gets or sets the statement date.
        /// </summary>
        public DateTime StatementDate { get; set; }

        /// <summary>
        /// Gets or sets the current balance.
        /// </summary>
        public decimal CurrentBalancedue { get; set; }

        /// <summary>
        /// Gets or sets the customer name.
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Gets or sets the customer address.
        /// </summary>
        public string CustomerAddress { get; set; }

        /// <summary>
        /// Gets or sets the customer ID.
        /// </summary>
        public int CustomerID { get; set; }

        /// <summary>
        /// Gets or sets the next calibration.
        /// </summary>
        public DateTime NextCalibration { get; set; }

        /// <summary>
        /// Gets or sets the transaction type.
        /// </summary>
        public string TransactionType { get; set; }

        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the charge.
        /// </summary>
        public decimal Charge { get; set; }

        /// <summary>
        /// Gets or sets the credit.
        /// </summary>
        public decimal Credit { get; set; }

        /// <summary>
        /// Gets or sets the information description.
        /// </summary>
        public string InformationDescription { get; set; }
    }
}

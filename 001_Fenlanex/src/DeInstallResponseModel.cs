/*
 * Plain data models for a de-install reply: a balance block, a list of question and answer
 * details, a document flag and a form string. Each class only holds values; nothing here computes
 * them.
 */
using System;
using System.Collections.Generic;

namespace Fenlanex
{
	public class DeInstallResponseModel
	{
		public GetAccountBalanceResponse GetAccountBalanceResponse { get; set; }

		public DeInstallQuestionAnswerResponseList DeInstallQuestionAnswerResponseList { get; set; }

		public bool IsDocumentNeeded { get; set; }

		public string GAForm { get; set; }
	}

	public class GetAccountBalanceResponse
	{
		public DateTime RemovalApprovalDate { get; set; }

		/// <summary>
		/// Typed Double while the other amounts are decimal, so combining them needs an explicit
		/// conversion.
		/// </summary>
		public Double CurrentBalanceDue { get; set; }

		public decimal AdminClosingFee { get; set; }

		public decimal DPFFee { get; set; }

		public decimal ARSFee { get; set; }

		public decimal ETFFee { get; set; }

		public decimal DepositCredit { get; set; }

		public decimal PastDueEquipment { get; set; }

		public decimal YouOwe { get; set; }

		public string ValidationMessage { get; set; }

		public bool IsCustomerEligiable { get; set; }

		public int CustomerID { get; set; }
	}

	public class DeInstallQuestionAnswerDetail
	{
		public int DeInstallQuestionID { get; set; }

		public string DeInstallQuestionDescription { get; set; }

		public string DeInstallAnswerDescription { get; set; }

		public bool isSectionOpen { get; set; }
	}

	/// <summary>
	/// Wraps the detail list in its own object rather than exposing the list directly on the reply.
	/// </summary>
	public class DeInstallQuestionAnswerResponseList
	{
		public List<DeInstallQuestionAnswerDetail> DeInstallQuestionAnswerDetails { get; set; }
	}
}

/*
 * Requires a non-empty Duration and reports through validationEvent, with result 1 and a message
 * or result 0. Exceptions, including a missing handler, are printed and swallowed, and the
 * returned string is always empty.
 */
using System;
namespace FenlaNex
{
	public class ValidationTrasactionHistoryModel
	{
		private readonly ValidationEventArgs validationEventArg;

		public event EventHandler<ValidationEventArgs> validationEvent;

		public ValidationTrasactionHistoryModel()
		{
			validationEventArg = new ValidationEventArgs();
		}

		public string Validation(TransactionHistotryModel transactionHistotryModel)
		{
			string errorMessage = string.Empty;
			try
			{
				if (string.IsNullOrEmpty(transactionHistotryModel.Duration))
				{
					// This message is written inline here rather than taken from AppConstant.
					SetValidationEventArg("Please select duration", 1);
				}
				else
				{
					SetValidationEventArg(string.Empty, 0);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			return errorMessage;
		}

		private void SetValidationEventArg(string message, int result)
		{
			validationEventArg.Message = message;
			validationEventArg.Result = result;
			validationEvent(this, validationEventArg);
		}
	}
}

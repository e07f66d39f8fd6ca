/*
 * Validates a payment request against an account and reports through validationEvent rather than a
 * return value. Each call raises the event once: result 1 with the message of the first failing
 * check, or result 0 with an empty message when every check passes. Amount checks run before
 * card-choice checks.
 */
using System;
namespace FenlaNex
{
public class ValidationPayment
{
	private readonly ValidationEventArgs validationEventArg;

	public event EventHandler<ValidationEventArgs> validationEvent;

	public ValidationPayment()
	{
		validationEventArg = new ValidationEventArgs();
	}

	public void PaymentValidation(PaymentModel paymentModelData, Account account)
	{
		if (!paymentModelData.PayInFull && !paymentModelData.PayDueAmount && !paymentModelData.PayOtherAmount)
		{
			SetValidationEventArg(AppConstant.PLEASE_SELECT_PAYMENT_AMOUNT_AND_OPTION, 1);
		}
		else if (paymentModelData.PayOtherAmount && string.IsNullOrEmpty(paymentModelData.Amount))
		{
			SetValidationEventArg(AppConstant.PLEASE_ENTER_AMOUNT, 1);
		}
		else if (paymentModelData.PayOtherAmount && !string.IsNullOrEmpty(paymentModelData.Amount) && (!decimal.TryParse(paymentModelData.Amount, out decimal amount) || amount == decimal.Zero))
		{
			SetValidationEventArg(AppConstant.PLEASE_ENTER_VALID_AMOUNT, 1);
		}
		else if (paymentModelData.PayInFull && account.TotalDue <= decimal.Zero)
		{
			SetValidationEventArg(AppConstant.PLEASE_SELECT_CORRECT_AMOUNT, 1);
		}
		else if (paymentModelData.PayDueAmount && account.AccountBalance <= decimal.Zero)
		{
			SetValidationEventArg(AppConstant.PLEASE_SELECT_CORRECT_AMOUNT, 1);
		}
		else if (!paymentModelData.ExistingCard && !paymentModelData.PaymentWithDifferentCard)
		{
			SetValidationEventArg(AppConstant.PLEASE_SELECT_PAYMENT_OPTION, 1);
		}
		else if (!paymentModelData.ExistingCard && paymentModelData.PaymentWithDifferentCard && !paymentModelData.EnrollAutoPay && !paymentModelData.OneTimeExistingPay)
		{
			if (!string.IsNullOrEmpty(account.PaymentType) && account.PaymentType.Equals("Auto-Credit Card", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(account.CreditCardLastFour))
			{
				SetValidationEventArg(AppConstant.PLEASE_SELECT_OPTION_FOR_PAY_WITH_A_DIFFRENT_CARD, 1);
			}
			else
			{
				SetValidationEventArg(AppConstant.PLEASE_SELECT_OPTION_FOR_PAY_WITH_A_CARD, 1);
			}
		}
		else
		{
			SetValidationEventArg(string.Empty, 0);
		}
	}

	private void SetValidationEventArg(string message, int result)
	{
		validationEventArg.Message = message;
		validationEventArg.Result = result;
		// The event is raised without a null check, so a handler must be attached before
		// validating, or this throws NullReferenceException.
		validationEvent(this, validationEventArg);
	}
}
}

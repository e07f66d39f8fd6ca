/*
 * Validates sign-up input along one of two paths chosen by isCustFocused: either a customer id and
 * date of birth, or the last four SSN digits and a billing postal code. One event is raised, for
 * the first failure with result 1, or with result 0 when the chosen path passes. Exceptions,
 * including a missing handler, are printed and swallowed, and the returned string is always empty.
 */
using System;
namespace FenlaNex
{
public class ValidationSignUp
{
	private readonly ValidationEventArgs validationEventArg;

	public event EventHandler<ValidationEventArgs> validationEvent;

	public ValidationSignUp()
	{
		validationEventArg = new ValidationEventArgs();
	}

	public string Validation(SignUpModel signUpModel)
	{
		string errorMessage = string.Empty;
		try
		{
			if (signUpModel.isCustFocused)
			{
				// -1 marks a missing customer id; any other value, including 0, passes.
				if (signUpModel.CustomerID == -1)
				{
					SetValidationEventArg(AppConstant.PLEASE_ENTER_CUSTOMER, 1);
				}
				else if (string.IsNullOrEmpty(signUpModel.DOB))
				{
					SetValidationEventArg(AppConstant.PLEASE_SELECT_DATE_OF_BIRTH, 1);
				}
				else
				{
					SetValidationEventArg(string.Empty, 0);
				}
			}
			else if (string.IsNullOrEmpty(signUpModel.Last4SSN))
			{
				SetValidationEventArg(AppConstant.PLEASE_ENTER_SSN_NUMBER, 1);
			}
			else if (signUpModel.Last4SSN.Length != 4 || signUpModel.Last4SSN.Equals("0000"))
			{
				SetValidationEventArg(AppConstant.PLEASE_ENTER_VALID_SSN_NUMBER, 1);
			}
			else if (string.IsNullOrEmpty(signUpModel.PostalCode))
			{
				SetValidationEventArg(AppConstant.PLEASE_ENTER_BILLINGZIP_CODE, 1);
			}
			else if (signUpModel.PostalCode.Length != 5)
			{
				SetValidationEventArg(AppConstant.PLEASE_ENTER_VALID_ZIP_CODE, 1);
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

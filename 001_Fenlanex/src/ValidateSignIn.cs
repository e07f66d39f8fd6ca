/*
 * Checks a login model in a fixed order, email before password, and stops at the first failure.
 * The outcome is stored in the Message and isValid properties and also returned.
 */
namespace FenlaNex
{
public class ValidateSignIn
{
	public string Message { get; set; }

	public bool isValid { get; set; }

	public ValidateSignIn()
	{
	}

	public bool Validate(LoginModel loginModel)
	{
		if (string.IsNullOrEmpty(loginModel.UserName))
		{
			Message = AppConstant.EMAIL_EMPTY_MESSAGE;
			isValid = false;
		}
		else if (!Validation.IsEmailValid(loginModel.UserName))
		{
			Message = AppConstant.VALID_EMAIL_MESSAGE;
			isValid = false;
		}
		else if (string.IsNullOrEmpty(loginModel.Password))
		{
			Message = AppConstant.PASSWORD_EMPTY_MESSAGE;
			isValid = false;
		}
		else if (!Validation.IsPasswordLengthValid(loginModel.Password))
		{
			Message = AppConstant.VALID_PASSWORD_LENGHT_MESSAGE;
			isValid = false;
		}
		else
		{
			// A pass clears Message, so text from an earlier failure does not remain.
			Message = string.Empty;
			isValid = true;
		}
		return isValid;
	}
}
}

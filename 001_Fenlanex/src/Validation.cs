namespace FenlaNex
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Field rules shared by the validators and screens.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// Matches EMAIL_VALIDATION_REGEX ignoring case, since the pattern lists lower-case
        /// letters only.
        /// </summary>
        /// <param name="email">The e-mail address.</param>
        /// <returns>True when valid.</returns>
        public static bool IsEmailValid(string email)
        {
            return Regex.IsMatch(email, AppConstant.EMAIL_VALIDATION_REGEX, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 8 to 40 characters, as VALID_PASSWORD_LENGHT_MESSAGE says.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>True when valid.</returns>
        public static bool IsPasswordLengthValid(string password)
        {
            return password.Length >= 8 && password.Length <= 40;
        }

        /// <summary>
        /// A postal code given must be exactly five digits and not all zeros, so "1234",
        /// "123456", "12a45", "-1234", " 1234" and "00000" fail.
        /// </summary>
        /// <param name="postalCode">The non-empty postal code.</param>
        /// <returns>True when valid.</returns>
        public static bool IsZipCodeValid(string postalCode)
        {
            return postalCode.Length == 5 && postalCode.All(c => c >= '0' && c <= '9') && postalCode != "00000";
        }
    }
}

/*
 * Carries a new password and its confirmation as two plain strings.
 */
using Newtonsoft.Json;

namespace FenlaNex
{
    public class ChangePasswordModel
    {
        public string NewPassword { get; set; }

        public string ConfirmPassword { get; set; }
    }
}

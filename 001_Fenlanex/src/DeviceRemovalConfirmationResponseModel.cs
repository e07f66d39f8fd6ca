/*
 * Plain data model with a single boolean flag, IsEmailSent.
 */
namespace Fenlanex
{
    public class DeviceRemovalConfirmationResponseModel
    {
        public bool IsEmailSent { get; set; }
    }
}

/*
 * Plain data model carrying one email address string.
 */
namespace Fenlanex
{
    public class GetCustomerIDModel
    {
        public string EmailAddress { get; set; }
    }
}

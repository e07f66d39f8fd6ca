/*
 * Plain data model; both available dates are held as text, not DateTime.
 */
namespace Fenlanex
{
    public class DeviceRemovalConfirmationModel
    {
        public int CustomerID { get; set; }

        public string CustomerName { get; set; }

        public string FirstAvailableDate { get; set; }

        public string SecondAvailableDate { get; set; }

        public string ContactCustomer { get; set; }
    }
}

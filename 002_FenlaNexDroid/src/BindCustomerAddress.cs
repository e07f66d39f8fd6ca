using Fenlanex;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Puts the customer's address from the profile reply on the profile screen: the formatted
    /// address in the display panel and each part in its edit field.
    /// </summary>
    public class BindCustomerAddress
    {
        //fields
        readonly CustomerAddressResponse _customerAddressResponse;
        readonly ProfileControl _control;

        public BindCustomerAddress(CustomerAddressResponse customerAddressResponse, ProfileControl control)
        {
            _customerAddressResponse = customerAddressResponse;
            _control = control;
        }

        public void BindProfileAddress()
        {
            _control.TextViewAddress.Text = AddressMananger.SetProfileAddress(_customerAddressResponse.AddressLine1, _customerAddressResponse.AddressLine2, _customerAddressResponse.City, _customerAddressResponse.StateCode, _customerAddressResponse.PostalCode);
            _control.EditTextEditAdresss1.Text = _customerAddressResponse.AddressLine1;
            _control.EditTextEditAdresss2.Text = _customerAddressResponse.AddressLine2;
            _control.EditTextCity.Text = _customerAddressResponse.City;
            _control.EditTextEditState.Text = _customerAddressResponse.StateCode;
            _control.EditTextEditPostalCode.Text = _customerAddressResponse.PostalCode;
        }
    }
}

using Newtonsoft.Json;

namespace FenlaNex
{
	//This class serves as the Model for the payment call. It sends comething to the server with which
	//to prepare a response.
	public class PaymentModel
	{
		/// <summary>
		/// Independent flags; nothing in the model stops several payment choices being true at
		/// once. Amount is a string, so its format is up to the caller.
		/// </summary>
		public bool PaymentWithDifferentCard { get; set; }
		public bool ExistingCard { get; set; }
		public bool EnrollAutoPay { get; set; }
		public string Amount { get; set; }
		public bool EnrollExistingPayment { get; set; }
		public bool OneTimeExistingPay { get; set; }
		public bool AutoPayCard { get; set; }
		public bool PayInFull { get; set; }
		public bool PayDueAmount { get; set; }
		public bool PayOtherAmount { get; set; }
	}
}

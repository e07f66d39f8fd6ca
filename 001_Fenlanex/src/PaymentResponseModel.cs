using Newtonsoft.Json;
using System.Linq;

namespace FenlaNex
{
	//This class serves as the Model for the payment call. It is the response to the request from the phone to the
	//server.
	public class PaymentResponseModel
	{
		/// <summary>
		/// Fields bind by property name; absent strings stay null and TransactionStatus stays 0.
		/// </summary>
		public int TransactionStatus { get; set; }
		public string TransactionID { get; set; }
		public string TransactionMessage { get; set; }
		public string PaymentUrl { get; set; }
	}
}

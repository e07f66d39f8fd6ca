using System;

namespace Fenlanex
{
	/// <summary>
	/// Reply body telling whether a transaction was created.
	/// </summary>
	public class ReportVehicleMaintenanceResponseModel
	{
		/// <summary>
		/// Gets or sets IsTransactionCreated
		/// </summary>
		public Boolean IsTransactionCreated { get; set; }
	}
}

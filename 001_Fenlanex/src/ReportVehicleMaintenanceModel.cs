namespace Fenlanex
{
	/// <summary>
	/// Request body for reporting vehicle repairs.
	/// </summary>
	public class ReportVehicleMaintenanceModel
	{
		/// <summary>
		/// Gets or sets RepairCenterName
		/// </summary>
		public string RepairCenterName { get; set; }

		/// <summary>
		/// Gets or sets RepairCenterPhone
		/// </summary>
		public string RepairCenterPhone { get; set; }

		/// <summary>
		/// Gets or sets RepairStartDate
		/// </summary>
		public string RepairStartDate { get; set; }

		/// <summary>
		/// Gets or sets RepairEndDate
		/// </summary>
		public string RepairEndDate { get; set; }

		/// <summary>
		/// Gets or sets RepairType
		/// </summary>
		public string RepairType { get; set; }

		/// <summary>
		/// Gets or sets RepairDescription
		/// </summary>
		public string RepairDescription { get; set; }
	}
}

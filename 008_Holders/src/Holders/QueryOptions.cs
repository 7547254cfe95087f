using System;

namespace Holders
{
	/// <summary>
	/// The fields of one licence action; ApiClient sends those that the action takes (no action
	/// sends Status or UpdateDate, which the licence window sets).
	/// </summary>
	public sealed class QueryOptions
	{
		public string LicenseKey { get; set; }
		public string MachineId { get; set; }
		public string ProductCode { get; set; }
		public string Email { get; set; }
		public string CustomerName { get; set; }
		public string Notes { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public DateTime ExpiryDate { get; set; }
		public string Edition { get; set; }
		public string Version { get; set; }
		public string Company { get; set; }
		public string Phone { get; set; }
		public string Country { get; set; }
		public string City { get; set; }
		public int MaxActivations { get; set; }
		public int Status { get; set; }
		public DateTime UpdateDate { get; set; }
	}
}

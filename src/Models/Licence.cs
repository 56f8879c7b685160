/*
 * Licence state for one product and plan: how many licences are bought, free and in use, when they
 * expire, and the billing interval, seller source, mode and partner.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
	public class Licence
	{
		public EProduct Product { get; set; }

		public EProductPlans ProductPlan { get; set; }

		public int NumberLicences { get; set; }

		public int FreeLicences { get; set; }

		/// <summary>
		/// ExpiresDateInString and ExpiresDate are separate properties; nothing here keeps them in
		/// step.
		/// </summary>
		public string ExpiresDateInString { get; set; }

		public DateTime ExpiresDate { get; set; }

		public int InUse { get; set; }

		public ELicenceInterval? LicenceInterval { get; set; }

		public ESellerSource? SellerSource { get; set; }

		public ELicenceMode LicenceMode { get; set; }

		public string Partner { get; set; }
	}
}

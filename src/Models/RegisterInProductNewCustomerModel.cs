/*
 * Sign-up data for a new customer account with a user: customer and user names, email, password,
 * time zone id, language, installation GUID and PIN.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
	public class RegisterInProductNewCustomerModel
	{
		public string CustomerName { get; set; }

		public string UserEmail { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

		public string TimeZoneId { get; set; }

		public ELanguages Language { get; set; }

		public string InstallationGUID { get; set; }

		public string Pin { get; set; }
	}
}

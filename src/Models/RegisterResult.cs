/*
 * Carries the customer id and user id returned by a registration.
 */
namespace RalleLia.Models
{
	public class RegisterResult
	{
		public long CustomerId { get; set; }

		public long UserId { get; set; }
	}
}

/*
 * An error reply: numeric code, message and extra detail text.
 */
namespace RalleLia.Models
{
	public class ReturnError
	{
		public long ErrorCode { get; set; }

		public string Message { get; set; }

		public string Detail { get; set; }
	}
}

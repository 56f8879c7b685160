/*
 * Wraps a single marketing message text.
 */
namespace RalleLia.Models
{
    public class MarketingMessage
    {
        public string Message { get; set; }
    }
}

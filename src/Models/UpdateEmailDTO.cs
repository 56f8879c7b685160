/*
 * Carries a code together with a new email address.
 */
namespace RalleLia.Models
{
    public class UpdateEmailDTO
    {
        public string Code { get; set; }
        public string NewEmail { get; set; }
    }
}

/*
 * A data carrier with a single Name string and no logic or validation.
 */
namespace RalleLia.Models
{
    public class AddMyCustomerDTO
    {
        public string Name { get; set; }
    }
}

/*
 * A customer reduced to its 64-bit id and its name.
 */
namespace RalleLia.Models
{
    public class Customer
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

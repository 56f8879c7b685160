/*
 * A customer entry whose ToString gives Name, so pickers and lists show the name.
 */
namespace RalleLia.Models
{
    public class GetByMyCustomerDTO : SwipeAnimation
    {
        public long Id { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

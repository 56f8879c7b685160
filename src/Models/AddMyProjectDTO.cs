/*
 * Holds a Name and a MyCustomerId long; unset values stay null and zero.
 */
namespace RalleLia.Models
{
    public class AddMyProjectDTO
    {
        public string Name { get; set; }

        public long MyCustomerId { get; set; }
    }
}

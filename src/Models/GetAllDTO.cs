/*
 * Holds the id and name of a customer; ToString returns Name, so any control that displays these
 * objects shows the name.
 */
namespace RalleLia.Models
{
    public class GetAllDTO : SwipeAnimation
    {
        public long Id { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

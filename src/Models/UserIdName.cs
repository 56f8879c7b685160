/*
 * A minimal pair of user id and name.
 */
namespace RalleLia.Models
{
    public class UserIdName
    {
        public long id { get; set; }

        public string name { get; set; }
    }
}

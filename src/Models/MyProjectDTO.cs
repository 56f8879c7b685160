/*
 * A project with id and name, linked to its customer through MyCustomerId.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class MyProjectDTO
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long MyCustomerId { get; set; }

    }
}

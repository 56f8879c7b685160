/*
 * Identifies a project by id and name, and links it to its customer through MyCustomerId.
 */
namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class MyProjectDTO
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long MyCustomerId { get; set; }
    }
}

/*
 * Describes one version of a legal text for a product, with its public link and whether it is the
 * latest version.
 */
namespace RalleLia.Models
{
    public class LegalCondition 
    {
        public long id { get; set; }

        public long version { get; set; }

        public long product { get; set; }

        public string publicURL { get; set; }

        public bool isLastVersion { get; set; }
    }
}

/*
 * A ChronosEntry subclass that adds nothing to its base behaviour.
 */
namespace RalleLia.Pages.Components
{
    public class ChronosEntryOverlapped : ChronosEntry
    {
        public ChronosEntryOverlapped() : base()
        {
        }
    }
}

/*
 * Subclass of ChronosEntry that adds nothing but its own type.
 */
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class ChronosEntryOverlapped : ChronosEntry
    {
        public ChronosEntryOverlapped()
        {
        }
    }
}

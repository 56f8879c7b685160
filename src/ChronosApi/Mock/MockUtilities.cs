/*
 * Delays asynchronously so that mock API calls behave like slow network requests; the default wait
 * is one second.
 */
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Mock
{
    public class MockUtilities
    {
        public static async  Task SimulateLoad(int msecs)
        {
            await Task.Delay(msecs);
        }

        public static async Task SimulateLoad()
        {
            await SimulateLoad(1000);
        }
    }
}

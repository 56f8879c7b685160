/*
 * Contract with one void call that takes no arguments.
 */
namespace RalleLia.Dependencies
{
    public interface IRateApp
    {
        void LaunchRateDialog();
    }
}

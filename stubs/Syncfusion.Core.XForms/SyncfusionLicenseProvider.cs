// Stand-in for Syncfusion.Licensing (a paid licence, not to be used): the key is taken and
// nothing is unlocked by it; no check anywhere reads it.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}

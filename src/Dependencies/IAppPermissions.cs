/*
 * Contract with two awaitable calls, one for location and one for camera permissions, returning no
 * result.
 */
using System.Threading.Tasks;

namespace RalleLia.Dependencies
{
    public interface IAppPermissions
    {
        Task RequestLocationPermissionsAsync();
        Task RequestCameraPermissionsAsync();
    }
}

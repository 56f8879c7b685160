/*
 * Maps ERole to its localized role name. Employee, Manager and TeamLeader have texts, and any
 * other role returns an empty string through the default branch.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class ERoleExtension
    {
        public static string ToFriendlyString(this ERole code)
        {
            switch (code)
            {
                case ERole.Employee:
                    return AppResources.Employee;
                case ERole.Manager:
                    return AppResources.Manager;
                case ERole.TeamLeader:
                    return AppResources.TeamLeader;
                default:
                    return "";
            }
        }
    }
}

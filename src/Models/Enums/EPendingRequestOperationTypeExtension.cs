/*
 * Maps each pending-request operation type to its localized description from AppResources: adding
 * or deleting a workday, updating a time record, adding a pause, and adding or updating a complete
 * workday.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class EPendingRequestOperationTypeExtension
    {
        public static string ToFriendlyString(this EPendingRequestOperationType code)
        {
            // Left empty for any operation type without a case below, so a newly added operation
            // shows no text until it gets a case here.
            string result = "";

            switch (code)
            {
                case EPendingRequestOperationType.AddWorkday:
                    result = AppResources.PendingRequestOperation_AddWorkday;
                    break;

                case EPendingRequestOperationType.DeleteWorkday:
                    result = AppResources.PendingRequestOperation_DeleteWorkday;
                    break;

                case EPendingRequestOperationType.UpdateTimeRecord:
                    result = AppResources.PendingRequestOperation_UpdateTimeRecord;
                    break;

                case EPendingRequestOperationType.AddPause:
                    result = AppResources.PendingRequestOperation_AddPause;
                    break;

                case EPendingRequestOperationType.AddUpdateCompleteWorkday:
                    result = AppResources.PendingRequestOperation_AddUpdateCompleteWorkday;
                    break;
            }

            return result;
        }
    }
}

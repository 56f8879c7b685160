/*
 * Turns an incoming app link's parameters into a page and shows it. OnAppLinkReceived first
 * requires all six expected keys, then matches the controller/view pair against a fixed set of
 * routes. Each route checks login, manager role, premium plan or approver status as it needs, and
 * shows an info message instead of a page when a check fails. The two private helpers ask the
 * business-logic services about pending assisted time records and approval policies. The chosen
 * page is pushed modally for the token and pending-signing routes, or else installed as the
 * MenuView detail, and any exception is shown to the user through the messaging service.
 */
using Xamarin.Forms.Xaml;
using RalleLia.BL;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Helpers
{
    public static class DeepLinking
    {

        public static async void OnAppLinkReceived(Dictionary<string, string> parameters)
        {
            // Both services come from the DI container when one is configured; if the provider is
            // null or has no registration, a new instance is built instead, the business-logic one
            // with a null argument.
            var messagingService = Startup.ServiceProvider?.GetService<MessagingService>() ?? new MessagingService();
            var assistedTimeRecordsBL = Startup.ServiceProvider?.GetService<AssistedTimeRecordsBL>() ?? new AssistedTimeRecordsBL(null);

            try
            {
                // A link missing any of the six keys is ignored without a message, even though the
                // routes below only read controller, view and token; a null or empty dictionary
                // also returns here.
                if (parameters == null || parameters.Count == 0 ||
                    !parameters.ContainsKey("controller") || !parameters.ContainsKey("view") || !parameters.ContainsKey("token") ||
                    !parameters.ContainsKey("email") || !parameters.ContainsKey("id") || !parameters.ContainsKey("url"))
                {
                    return;
                }


                // Replaced by the matched route; controller/view pairs that match no route return
                // at the final else before anything is shown.
                Page newPage = new Page();

                // String == is case-sensitive ordinal equality, so "subscriptions" in the link
                // falls through to the final return.
                if (parameters["controller"] == "Subscriptions" && parameters["view"] == "MeetPremium")
                {
                    if (SessionData.LoggedUser == null)
                    {
                        await messagingService.ShowInfoAsync(Resources.AppResources.App_LoginBefore);
                        return;
                    }

                    // Only managers may reach the premium info page, which is shown without its
                    // return button.
                    if (SessionData.LoggedUser.Role != ERole.Manager)
                    {
                        await messagingService.ShowInfoAsync(Resources.AppResources.App_NotManagerToPremium);
                        return;
                    }

                    newPage = new NavigationPage(new PremiumInfoView(showReturnButton: false));
                }
                else if (parameters["controller"] == "Holidays" && parameters["view"] == "HolidaysRequesting")
                {
                    if (SessionData.LoggedUser == null)
                    {
                        await messagingService.ShowInfoAsync(Resources.AppResources.App_LoginBefore);
                        return;
                    }

                    if (SessionData.Licence != null)
                    {
                        if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                        {
                            newPage = new HolidaysRequestListView();
                        }
                        else
                        {
                            await messagingService.ShowInfoAsync(Resources.AppResources.App_OnlyPlanPremium);
                            return;
                        }
                    }
                }
                else if (parameters["controller"] == "TimeRecordsAssistance" && parameters["view"] == "AssistedSigningPending")
                {
                    if (SessionData.LoggedUser == null)
                    {
                        await messagingService.ShowInfoAsync(Resources.AppResources.App_LoginBefore);
                        return;
                    }

                    if (SessionData.Licence != null)
                    {
                        if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                        {
                            // The count is checked first so the generated list is fetched only
                            // when there is something to confirm; a user without time-record
                            // assistance counts as zero pending.
                            if (await HasPendingAssistanceTimeRecordsAsync())
                            {
                                List<AssistedTimeRecordGeneratedDTO> list = await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();
                                newPage = new AssistedTimeRecordConfirmationView(list, SessionData.LoggedUser.Id, false, true);

                            }
                            else
                            {
                                await messagingService.ShowInfoAsync(Resources.AppResources.App_NoAssistedPending);
                                return;
                            }
                        }
                        else
                        {
                            await messagingService.ShowInfoAsync(Resources.AppResources.App_OnlyPlanPremium);
                            return;
                        }
                    }
                }
                else if (parameters["controller"] == "account" && parameters["view"] == "ValidateEmail")
                {
                    // Account routes need no login: the token from the link goes straight to the
                    // view, which opens modally below.
                    newPage = new ValidateEmailView(parameters["token"]);
                }
                else if (parameters["controller"] == "account" && parameters["view"] == "SetNewPassword")
                {
                    newPage = new SetNewPasswordView(parameters["token"]);
                }
                else if (parameters["controller"] == "Holidays" && parameters["view"] == "ApproveRejectHolidays")
                {
                    if(SessionData.LoggedUser == null)
                    {
                        await messagingService.ShowInfoAsync(Resources.AppResources.App_LoginBefore);
                        return;
                    }

                    if(SessionData.Licence != null)
                    {
                        if(SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                        {
                            // Approver status depends on whether any holiday policy lists the
                            // logged user as its approver.
                            if(await IsUserApprover())
                            {
                                newPage = new HolidaysApprovalsListView();
                            }
                            else
                            {
                                await messagingService.ShowInfoAsync(Resources.AppResources.App_UserIsNotApprover);
                                return;
                            }
                        }
                        else
                        {
                            await messagingService.ShowInfoAsync(Resources.AppResources.App_OnlyPlanPremium);
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }

                // These three views open modally over whatever MainPage is, so they still show
                // before login; the | operator evaluates all three comparisons and is true when
                // any of them matches.
                if (parameters["view"] == "SetNewPassword" | parameters["view"] == "ValidateEmail" | parameters["view"] == "AssistedSigningPending")
                {
                    await Application.Current.MainPage.Navigation.PushModalAsync(newPage);
                }
                else
                {
                    // The exact-type test means only a MenuView root, not a subclass of it, gets
                    // its Detail replaced with the page wrapped in a new NavigationPage; with any
                    // other root the page is not shown.
                    if (Application.Current.MainPage.GetType() == typeof(MenuView))
                    {
                        ((MenuView)Application.Current.MainPage).Detail = new NavigationPage(newPage);
                    }
                }
            }
            catch (Exceptions.RentariaException bEx)
            {
                // Because the method is async void, callers cannot await it or catch its
                // exceptions, so both handlers report errors to the user; the RentariaException
                // handler must stay before the general one to receive those exceptions.
                await messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// Precondition: SessionData.LoggedUser is non-null, which the caller checks first; returns
        /// true only when the user has time-record assistance and the service reports at least one
        /// generated record.
        /// </summary>
        private static async Task<bool> HasPendingAssistanceTimeRecordsAsync()
        {
            try
            {
                var assistedTimeRecordsBL = Startup.ServiceProvider?.GetService<AssistedTimeRecordsBL>() ?? new AssistedTimeRecordsBL(null);
                int nPendingSignTimeRecords = 0;

                if(SessionData.LoggedUser.HasTimeRecordAssistance)
                {
                    nPendingSignTimeRecords = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedAsync();
                }

                return (nPendingSignTimeRecords > 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
        private static async Task<bool> IsUserApprover()
        {
            try
            {
                HolidaysBL holidaysBL = Startup.ServiceProvider?.GetService<HolidaysBL>() ?? new HolidaysBL(null);

                if(SessionData.LoggedUser == null)
                {
                    return false;
                }

                // True when the approver's policy list has one or more entries; for example, two
                // policies give true and an empty list gives false.
                return (await holidaysBL.GetAllPoliciesByApproverAsync(SessionData.LoggedUser.Id)).Count > 0;    
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

/*
 * Collects the parameters for the single-employee workday report and asks ReportsBL to produce it
 * as an Excel file. The first appearance loads the company's users into a picker, enabled users
 * first. It also creates a date filter and hands it to the page through AddFilter. The picker
 * index then points into the users list kept alongside. GenerateReportCommand maps the picked
 * index to a user Id and reads the range from the same filter. It makes sure SessionData holds a
 * licence, and on the free plan it limits the start to one month back. It then generates the
 * report and opens the confirmation page.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using ViewsComponents = RalleLia.Components;

namespace RalleLia.ViewModels
{
    public class WorkDayByEmployeeParametersViewModel : BaseViewModel
    {
        private bool canExecute = true;

        private MessagingService messagingService;
        private UsersBL usersBL;
        private LicencesBL licencesBL;
        private ReportsBL reportsBL;

        /// <summary>
        /// Kept in the same order as PickerUsersItemsSource, so picker index i refers to users[i].
        /// </summary>
        private List<User> users;
        /// <summary>
        /// Created once on first appearance. GenerateReport reads its dates, so that first
        /// appearance must have succeeded.
        /// </summary>
        private ViewsComponents.DateFilter dateFilter;
        /// <summary>
        /// Makes loading happen only once per view model. It is reset to true on failure so that
        /// the next appearance retries.
        /// </summary>
        private bool firstTime;

        public INavigation Navigation { get; set; }
        /// <summary>
        /// Set by the page to host the created filter. It must be assigned before the first
        /// appearance, because CreateDateFilter invokes it.
        /// </summary>
        public Action<ViewsComponents.DateFilter> AddFilter { get; set; }

        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                // Refreshing both gated commands greys out their bound controls while work runs.
                OnAppearingCommand.ChangeCanExecute();
                GenerateReportCommand.ChangeCanExecute();
            }
        }

        private ObservableCollection<string> pickerUsersItemsSource;
        public ObservableCollection<string> PickerUsersItemsSource
        {
            get { return pickerUsersItemsSource; }
            set { SetProperty(ref pickerUsersItemsSource, value); }
        }

        private int pickerUsersSelectedIndex;
        public int PickerUsersSelectedIndex
        {
            get { return pickerUsersSelectedIndex; }
            set { SetProperty(ref pickerUsersSelectedIndex, value); }
        }

        /// <summary>
        /// Shown when generation is attempted with no user picked.
        /// </summary>
        private bool labelEmptyUserIsVisible;
        public bool LabelEmptyUserIsVisible
        {
            get { return labelEmptyUserIsVisible; }
            set { SetProperty(ref labelEmptyUserIsVisible, value); }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command GenerateReportCommand { get; }

        public WorkDayByEmployeeParametersViewModel(
            MessagingService _messagingService = null, UsersBL _usersBL = null,
            LicencesBL _licencesBL = null, ReportsBL _reportsBL = null)
        {
            #region Injection of dependencies
            messagingService = _messagingService;
            usersBL = _usersBL;
            licencesBL = _licencesBL;
            reportsBL = _reportsBL;
            #endregion

            Title = AppResources.WorkDayReport_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            GenerateReportCommand = new Command(async () => await ExecuteGenerateReportCommand(), () => { return CanExecute; });

            firstTime = true;
        }

        private async Task ExecuteGenerateReportCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Zero means no user. It stays zero when the picker index is negative, and
                    // then no report is generated.
                    long userId = 0;

                    // Check if some user was selected to generate report
                    int userIndex = PickerUsersSelectedIndex;
                    // An index of -1 means nothing is picked in the picker.
                    if (userIndex >= 0)
                    {
                        LabelEmptyUserIsVisible = false;
                        var usr = users[userIndex];
                        userId = usr.Id;
                    }
                    else
                    {
                        LabelEmptyUserIsVisible = true;
                    }

                    if (userId > 0)
                    {
                        // Item1 is the start and Item2 the end of the filter's range. Only the
                        // start may be changed below, and the end is always passed unchanged.
                        Tuple<DateTime, DateTime> dates = dateFilter.GetDates();
                        DateTime startDate = dates.Item1;
                        DateTime endDate = dates.Item2;
                        // Stays false when a manager chooses the premium page, so the
                        // report-generated page is not pushed in that case.
                        bool reportGenerated = false;

                        // Work only with satartDate and endDate => Because of timeZone
                        if (SessionData.Licence == null)
                        {
                            // The fetched licence is cached in SessionData, so later runs and
                            // other screens reuse it.
                            SessionData.Licence = await licencesBL.GetLicenceAsync();
                        }
                        // Any plan other than the free value skips the limit below and uses the
                        // chosen range as it is.
                        if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                        {
                            // A start earlier than one month before now (UTC) is either replaced
                            // by that point or, for a manager who accepts, leads to the premium
                            // page. For example, a start 45 days back is changed, while a start 20
                            // days back is kept.
                            if(startDate < DateTime.UtcNow.AddMonths(-1))
                            {
                                // Només ho poden veure els MANAGERS, els empleats no passa res
                                if (SessionData.LoggedUser.Role == ERole.Manager)
                                {
                                    // If user is Free and is MANAGER, we show FILTER ALERT ONLY IF YOUR FILTER 1 MONTH
                                    var result = await UserDialogs.Instance.ConfirmAsync(AppResources.FilterTimeRecord_OnlyAvailableInPremium, AppResources.Alert_Warning, AppResources.FilterTimeRecord_YesPlease, AppResources.Alert_Cancel);

                                    // Accepting opens the premium page without generating
                                    // anything.
                                    if(result) 
                                    {
                                        // Si l'usuari li diu que si, li mostro la pantalla de demanar Premium
                                        await Navigation.PushAsync(new PremiumInfoView(true));
                                    }
                                    else
                                    {
                                        // Declining first warns that only the last month is shown,
                                        // then generates with the start moved to one month back.
                                        await messagingService.ShowWarningAsync(AppResources.FilterTimeRecord_OnlyShownLastMonth);

                                        // Si l'usuari li diu que no, petem l'informe només amb el darrer mes
                                        startDate = DateTime.UtcNow.AddMonths(-1);
                                        await reportsBL.GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, startDate, endDate);
                                        reportGenerated = true;
                                    }
                                }
                                else
                                {
                                    // Petem l'informe només amb el darrer mes
                                    startDate = DateTime.UtcNow.AddMonths(-1);
                                    // Non-managers get the shortened range without being asked.
                                    await reportsBL.GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, startDate, endDate);
                                    reportGenerated = true;
                                }
                            }
                            else
                            {
                                // Call to new BL functions => Must write in exceñ file
                                await reportsBL.GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, startDate, endDate);
                                reportGenerated = true;
                            }
                        }
                        else
                        {
                            // Call to new BL functions => Must write in exceñ file
                            await reportsBL.GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, startDate, endDate);
                            reportGenerated = true;
                        }

                        // The report-generated page is pushed only when one of the generate calls
                        // above actually ran.
                        if(reportGenerated) 
                        {
                            // Mostrar la finestra que informa que els informes es poden trobar a la web
                            await Navigation.PushAsync(new ReportGeneratedView());
                        }                        
                    }
                }
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// The body runs its load only while firstTime is set, so returning to this page keeps the
        /// picked user and the filter.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                if (!firstTime)
                {
                    return;
                }
                // Cleared before the awaits, so an appearance that arrives during the load returns
                // immediately.
                firstTime = false;

                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadUsers();
                    CreateDateFilter();
                }
            }
            catch (RentariaException rentariaEx)
            {
                // Reset so that the next appearance retries the load.
                firstTime = true;
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                firstTime = true;
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// A null result leaves the picker unchanged. CreateDateFilter still runs afterwards.
        /// </summary>
        private async Task LoadUsers()
        {
            try
            {
                // Get User List in Company
                users = await usersBL.GetAllAsync();

                if (users != null)
                {
                    // Order list by Disabled
                    users = users.OrderBy(o => o.Disabled).ToList();

                    PickerUsersItemsSource = new ObservableCollection<string>();
                    foreach (var user in users)
                    {
                        if (!user.Disabled)
                        {
                            // Picker labels come from User.ToString, with the disabled-employee
                            // text appended for disabled users.
                            PickerUsersItemsSource.Add(user.ToString());
                        }
                        else
                        {
                            PickerUsersItemsSource.Add(user.ToString() + AppResources.Employee_Disabled);
                        }
                    }

                    // Setting -1 first makes the assignment of 0 a change even when the index
                    // already was 0. A setter that notifies only on change still reports it, and
                    // the picker shows the first user.
                    PickerUsersSelectedIndex = -1;
                    PickerUsersSelectedIndex = 0;
                }
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void CreateDateFilter()
        {
            // The filter is created with the arguments 6 and 1 and handed to the page through
            // AddFilter. GenerateReport later reads the range from this same instance.
            dateFilter = new ViewsComponents.DateFilter(6, 
                1);
            AddFilter(dateFilter);
        }
    }
}

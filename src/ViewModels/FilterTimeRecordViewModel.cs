/*
 * Collects a user and a date range, then opens TimeRecordListDetailView for them. On appearing,
 * managers and team leaders get a picker of all users with enabled users listed first, while other
 * roles get no picker; a new DateFilter is built and handed to the view. Saving resolves the user
 * id (the logged-in user for employees, otherwise the picked user) and reads the filter's dates.
 * On the free plan, start dates more than a month back are pulled forward, and managers are first
 * offered the premium page instead.
 */
using System;
using System.Collections.Generic;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Acr.UserDialogs;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class FilterTimeRecordViewModel : BaseViewModel
    {
        private MessagingService messagingService;

        private UsersBL usersBL;
        private LicencesBL licencesBL;

        private bool canExecute = true;

        private DateFilter _dateFilter;
        /// <summary>
        /// Kept in the same order as PickerUsersItemsSource, so a picker index selects the matching
        /// user.
        /// </summary>
        private List<User> users;

        /// <summary>
        /// Called without a null check when the page appears, so the view must set it first.
        /// </summary>
        public Action<DateFilter> AddChildToStacklayout { get; set; }
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Unlike CanExecute in the confirmation view model, this also gates OnAppearingCommand, so
        /// appearing cannot restart while a command is running.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                OnAppearingCommand.ChangeCanExecute();
                SaveFilterCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Shown when saving finds no picked user.
        /// </summary>
        private bool labelEmptyUserIsVisible;
        public bool LabelEmptyUserIsVisible
        {
            get { return labelEmptyUserIsVisible; }
            set
            {
                SetProperty(ref labelEmptyUserIsVisible, value);
            }
        }

        private bool pickerUsersIsVisible;
        public bool PickerUsersIsVisible
        {
            get { return pickerUsersIsVisible; }
            set
            {
                SetProperty(ref pickerUsersIsVisible, value);
            }
        }

        /// <summary>
        /// Holds -1 when nothing is picked, which leaves the save without a user.
        /// </summary>
        private int pickerUsersSelectedIndex;
        public int PickerUsersSelectedIndex
        {
            get { return pickerUsersSelectedIndex; }
            set
            {
                SetProperty(ref pickerUsersSelectedIndex, value);
            }
        }

        private ObservableCollection<string> pickerUsersItemsSource;
        public ObservableCollection<string> PickerUsersItemsSource
        {
            get { return pickerUsersItemsSource; }
            set
            {
                SetProperty(ref pickerUsersItemsSource, value);
            }
        }

        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command SaveFilterCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// All three dependencies default to null and are stored as given.
        /// </summary>
        public FilterTimeRecordViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, LicencesBL _licencesBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            licencesBL = _licencesBL;

            Title = AppResources.FilterTimeRecord_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveFilterCommand = new Command(async () => await ExecuteSaveFilterCommand(), () => { return CanExecute; });

            LabelEmptyUserIsVisible = false;
        }
        #endregion Constructor

        #region OnAppearing

        /// <summary>
        /// Loads the user picker for managers and team leaders, then builds the date filter, all
        /// under a modal loading dialog. Errors are shown, and the commands are re-enabled in the
        /// finally.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {

            try
            {
                CanExecute = false;

                //Muestro el loading mientras cargo. No uso el método de componente LoadingIndicator.Instance.ShowAsync
                //porque ese se muestra en el MainPage
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    PickerUsersIsVisible = true;

                    if (SessionData.LoggedUser.Role == ERole.Manager)
                    {
                        await LoadUsersAsync();
                    }
                    else if (SessionData.LoggedUser.Role == ERole.TeamLeader)
                    {
                        await LoadUsersAsync();
                    }
                    else
                    {
                        PickerUsersIsVisible = false;
                    }

                    // Runs on every appearing, so each appearance adds a new filter to the view
                    // and replaces the one the save reads.
                    CreateDateFilter();
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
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

        #endregion OnAppearing

        #region OnDisappearing

        private void ExecuteOnDisappearingCommand()
        {

        }

        #endregion OnDisappearing

        #region Commands

        /// <summary>
        /// Resolves the user and the dates, applies the free-plan limit, then pushes the detail
        /// view. When no user is resolved, UserId stays 0 and nothing is opened; only the
        /// empty-user label appears.
        /// </summary>
        private async Task ExecuteSaveFilterCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    //Obtengo el usuario seleccionado
                    long UserId = 0;
                    // Only the Employee role skips the picker here. Any other role reads users
                    // through the picked index.
                    if (SessionData.LoggedUser.Role == ERole.Employee)
                    {
                        UserId = SessionData.LoggedUser.Id;
                    }
                    else
                    {
                        if (PickerUsersSelectedIndex >= 0)
                        {
                            LabelEmptyUserIsVisible = false;
                            User selectedUser = users[PickerUsersSelectedIndex];
                            UserId = selectedUser.Id;
                        }
                        else
                        {
                            LabelEmptyUserIsVisible = true;
                        }
                    }

                    //Si tengo usuario
                    if (UserId > 0)
                    {
                        //Obtengo las fechas del filtro
                        Tuple<DateTime, DateTime> filter = _dateFilter.GetDates();
                        DateTime startDate = filter.Item1;
                        DateTime endDate = filter.Item2;

                        //Si no tengo el producto plan, lo obtengo de base de datos. Si no tengo el fetchable en local también lo irá a buscar al servidor
                        if (SessionData.Licence == null)
                        {
                            SessionData.Licence = await licencesBL.GetLicenceAsync(); ;
                        }

                        // Example: on the free plan, a start three months back is older than
                        // UtcNow minus one month. A manager who accepts the prompt goes to the
                        // premium page. One who declines sees a warning and gets the list from one
                        // month back, with the chosen end date kept. Other roles are clamped the
                        // same way without being asked.
                        if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                        {
                            //Si es anterior a un mes doy el mensaje por código
                            if (startDate < DateTime.UtcNow.AddMonths(-1))
                            {
                                //Si es manager
                                if (SessionData.LoggedUser.Role == ERole.Manager)
                                {
                                    //Doy mensaje para ir a suscripción
                                    if (await UserDialogs.Instance.ConfirmAsync(AppResources.FilterTimeRecord_OnlyAvailableInPremium,
                                                    AppResources.Alert_Warning,
                                                    AppResources.FilterTimeRecord_YesPlease,
                                                    AppResources.Alert_Cancel))
                                    {
                                        await Navigation.PushAsync(new PremiumInfoView(true));
                                    }
                                    else
                                    {
                                        //Doy el mensaje de que solo puede seleccionar el mes anterior y seteo la fecha a la del mes anterior
                                        await messagingService.ShowWarningAsync(AppResources.FilterTimeRecord_OnlyShownLastMonth);
                                        startDate = DateTime.UtcNow.AddMonths(-1);
                                        await Navigation.PushAsync(new TimeRecordListDetailView(UserId, startDate, endDate));
                                    }
                                }
                                else //Si es cualquier otro
                                {
                                    //Seteo la fecha a la del mes anterior
                                    startDate = DateTime.UtcNow.AddMonths(-1);
                                    await Navigation.PushAsync(new TimeRecordListDetailView(UserId, startDate, endDate));
                                }
                            }
                            else
                            {
                                await Navigation.PushAsync(new TimeRecordListDetailView(UserId, startDate, endDate));
                            }

                        }
                        else
                        {
                            await Navigation.PushAsync(new TimeRecordListDetailView(UserId, startDate, endDate));
                        }
                    }
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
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

        #endregion Commands

        #region Utiles

        /// <summary>
        /// Fills the picker from all users. A null result leaves the picker items and selection
        /// untouched, and errors propagate to OnAppearing.
        /// </summary>
        private async Task LoadUsersAsync()
        {
            try
            {
                users = await usersBL.GetAllAsync();

                if (users != null)
                {
                    PickerUsersItemsSource = new ObservableCollection<string>();

                    // Sorting before the items are built keeps the indexes aligned. OrderBy places
                    // false before true and is stable, so enabled users keep their relative order
                    // ahead of disabled ones.
                    users = users.OrderBy(o => o.Disabled).ToList();
                    foreach (User u in users)
                    {
                        if (u.Disabled)
                        {
                            // Disabled users keep their entry in the list but carry the disabled
                            // suffix.
                            PickerUsersItemsSource.Add(u.ToString() + AppResources.Employee_Disabled);
                        }
                        else
                        {
                            PickerUsersItemsSource.Add(u.ToString());
                        }
                    }

                    // Preselects the first user, who is the first enabled one when any exist, or
                    // -1 when the list is empty.
                    PickerUsersSelectedIndex = users.Count > 0 ? 0 : -1;

                }

            }
            catch (RentariaException bex)
            {
                throw bex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a new DateFilter and passes it to the view through AddChildToStacklayout. The
        /// save later reads its dates from this same instance.
        /// </summary>
        private void CreateDateFilter()
        {

            try
            {
                _dateFilter = new DateFilter(4, 1);
                AddChildToStacklayout(_dateFilter);
            }
            catch (RentariaException bex)
            {
                throw bex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}

/*
 * Drives a page that lists the logged-in user's holiday requests for one chosen year and shows how
 * many days are left under their holiday policy. On first appearance it fills a year picker and
 * loads the year's summary and then its requests. Picking another year reloads both. Add and edit
 * push a HolidaysRequestView after subscribing to a MessagingCenter message, and the message's
 * handler reloads the data. The shared CanExecute flag is switched off for the length of each
 * operation and restored in a finally block, which disables the bound commands while work runs.
 */
namespace RalleLia.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    using Acr.UserDialogs;
    using RalleLia.BL;
    using RalleLia.Exceptions;
    using RalleLia.Helpers;
    using RalleLia.MessageService;
    using RalleLia.Models;
    using RalleLia.Models.Enums;
    using RalleLia.Resources;
    using RalleLia.Views;
    using Xamarin.Forms;

    public class HolidaysRequestListViewModel : BaseViewModel
    {
        #region Private Properties
        /// <summary>
        /// Lets the initial load run only once per instance. It is set back to true when that load
        /// fails, so the next appearance tries again.
        /// </summary>
        private bool firstAppearing = true;
        /// <summary>
        /// Backing value for the predicate of every command except OnDisappearingCommand.
        /// </summary>
        private bool canExecute = true;
        private MessagingService messagingService;
        private HolidaysRequestBL holidaysRequestBL;
        /// <summary>
        /// Year the data was last loaded for. ChangeYear compares the picker value against it to
        /// skip a reload when the year has not changed.
        /// </summary>
        private int yearSelected;
        /// <summary>
        /// Set from the loaded summary. While it is true, both add and edit show a warning instead
        /// of opening the request page.
        /// </summary>
        private bool NoHolidaysPolicy;
        /// <summary>
        /// Summary for the selected year, handed to HolidaysRequestView when adding or editing.
        /// </summary>
        private HolidaysRequestSummaryDTO holidaysRequestSummary;
        /// <summary>
        /// Computed as DaysPerYear minus DaysRequested, and only updated when a policy exists. Add
        /// refuses when it equals zero.
        /// </summary>
        private int daysLeft;
        private List<GetHolidaysRequestDTO> holidaysrequests;
        #endregion

        #region ViewModel Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command AddCommand { get; }
        public Command EditCommand { get; }
        public Command DeleteCommand { get; }
        public Command TapCommand { get; }
        #endregion

        #region Public Properties
        public INavigation Navigation { get; set; }
        #endregion

        #region Public Properties By Control
        /// <summary>
        /// Besides storing the value, the setter raises ChangeCanExecute on five commands so that
        /// bound controls re-query their enabled state.
        /// </summary>
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                AddCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
            }
        }

        #region pickerYear
        private ObservableCollection<int> pickerYearItemsSource;
        public ObservableCollection<int> PickerYearItemsSource
        {
            get => pickerYearItemsSource;
            set => SetProperty(ref pickerYearItemsSource, value);
        }
        private int? pickerYearSelectedItem;
        /// <summary>
        /// Every value is stored, but only a positive one triggers ChangeYear; null or zero just
        /// clears or sets the selection.
        /// </summary>
        public int? PickerYearSelectedItem
        {
            get => pickerYearSelectedItem;
            set
            {
                SetProperty(ref pickerYearSelectedItem, value);
                if (value > 0)
                {
                    ChangeYear();
                }
            }
        }
        #endregion

        #region LabelDaysLeftText
        private string labelDaysLeftText;
        public string LabelDaysLeftText
        {
            get => labelDaysLeftText;
            set => SetProperty(ref labelDaysLeftText, value);
        }
        #endregion

        #region StackNoHolidaysRequest
        private bool stackNoHolidaysRequestIsVisible;
        public bool StackNoHolidaysRequestIsVisible
        {
            get => stackNoHolidaysRequestIsVisible;
            set => SetProperty(ref stackNoHolidaysRequestIsVisible, value);
        }

        #endregion

        #region holidaysRequestsList
        private bool holidaysRequestsListIsVisible = true;
        public bool HolidaysRequestsListIsVisible
        {
            get => holidaysRequestsListIsVisible;
            set => SetProperty(ref holidaysRequestsListIsVisible, value);
        }
        private ObservableCollection<GetHolidaysRequestDTO> holidaysRequestsListItemsSource;
        public ObservableCollection<GetHolidaysRequestDTO> HolidaysRequestsListItemsSource
        {
            get => holidaysRequestsListItemsSource;
            set => SetProperty(ref holidaysRequestsListItemsSource, value);
        }
        private GetHolidaysRequestDTO holidaysRequestsListSelectedItem;
        /// <summary>
        /// A non-null selection runs ChangeHolidaysRequest, which switches CanExecute off and back
        /// on.
        /// </summary>
        public GetHolidaysRequestDTO HolidaysRequestsListSelectedItem
        {
            get => holidaysRequestsListSelectedItem;
            set
            {
                SetProperty(ref holidaysRequestsListSelectedItem, value);
                if (value != null)
                {
                    ChangeHolidaysRequest();
                }
            }
        }
        #endregion

        #endregion
        #region Constructors
        /// <summary>
        /// Both collaborators default to null. The command paths call messagingService and
        /// holidaysRequestBL directly, so any caller that runs commands must supply them.
        /// </summary>
        public HolidaysRequestListViewModel(MessagingService _messagingService = null, HolidaysRequestBL _holidaysRequestBL = null)
        {
            messagingService = _messagingService;
            holidaysRequestBL = _holidaysRequestBL;

            Title = AppResources.HolidaysRequestListPage_Title;

            // Each command wraps its async method in an async lambda, so the command runs it
            // without awaiting the result. The predicates read CanExecute, which ties them to the
            // flag's setter above.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            AddCommand = new Command(async () => await ExecuteAddCommand(), () => { return CanExecute; });
            EditCommand = new Command<GetHolidaysRequestDTO>(async (GetHolidaysRequestDTO holidaysRequest) => await ExecuteEditCommand(holidaysRequest), (holidaysRequest) => { return CanExecute; });
            DeleteCommand = new Command<GetHolidaysRequestDTO>(
                async (GetHolidaysRequestDTO holidaysRequest) => await ExecuteDeleteCommand(holidaysRequest), (holidaysRequest) => { return CanExecute; });
            TapCommand = new Command<GetHolidaysRequestDTO>(
                async (GetHolidaysRequestDTO holidaysRequest) => await ExecuteTapCommand(holidaysRequest), (holidaysRequest) => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Does nothing after the first successful run. The loading dialog from UserDialogs is
        /// disposed by the using block, which hides it even when LoadInitValues throws.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            if (!firstAppearing) return;

            firstAppearing = false;

            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadInitValues();
                }
            }
            catch (RentariaException ex)
            {
                // Re-arms the first-appearance guard so the load is retried on the next
                // appearance.
                firstAppearing = true;
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                firstAppearing = true;
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Checks run in order: first the missing policy, then the days left. For example,
        /// DaysPerYear 22 and DaysRequested 22 give daysLeft 0, so a warning is shown and no page
        /// opens.
        /// </summary>
        async Task ExecuteAddCommand()
        {
            if (NoHolidaysPolicy)
            {
                await messagingService.ShowWarningAsync(AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage);
                return;
            }
            if (daysLeft == 0)
            {
                await messagingService.ShowWarningAsync(AppResources.HolidaysRequestListPage_NoMoreHolidaysError);
                return;
            }

            // Unsubscribing before subscribing keeps one handler at most, even when the page is
            // opened repeatedly. UpdateHolidaysRequest also unsubscribes once the message arrives.
            MessagingCenter.Unsubscribe<HolidaysRequestViewModel>(this, "HolidaysRequestList_UpdateHolidaysRequest");
            MessagingCenter.Subscribe<HolidaysRequestViewModel>(this, "HolidaysRequestList_UpdateHolidaysRequest", async (obj) => await UpdateHolidaysRequest());
            // A null first argument opens the page for a new request.
            var page = new HolidaysRequestView(null, holidaysRequestSummary);
            await Navigation.PushAsync(page);
        }
        /// <summary>
        /// Deletion is allowed only for requests whose status is Request. For any other status it
        /// warns and returns, and the using block and the finally still hide the dialog and restore
        /// CanExecute.
        /// </summary>
        async Task ExecuteDeleteCommand(GetHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if(holidaysRequest.RequestStatusId != EHolidaysRequestStatus.Request)
                    {
                        await messagingService.ShowWarningAsync(AppResources.HolidaysRequestPage_ForbiddenByStatus);
                        return;
                    }
                    // Deletes only when the user picks Proceed. Afterwards it reloads both the
                    // summary and the list, so the days-left label reflects the removal.
                    if (await UserDialogs.Instance.ConfirmAsync(AppResources.HolidaysRequestPage_AllInformationWillBeDeleted,
                                                                AppResources.Alert_Warning,
                                                                AppResources.Proceed,
                                                                AppResources.Cancel))
                    {
                        await holidaysRequestBL.DeleteHolidaysRequestAsync(holidaysRequest.HolidaysRequestId);

                        await LoadData();
                    }
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// Follows the same subscribe-then-push pattern as add, but passes the existing request so
        /// the page opens it for editing. Only the missing-policy check applies here.
        /// </summary>
        async Task ExecuteEditCommand(GetHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                CanExecute = false;
                if (NoHolidaysPolicy)
                {
                    await messagingService.ShowWarningAsync(AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage);
                    return;
                }
                MessagingCenter.Unsubscribe<HolidaysRequestViewModel>(this, "HolidaysRequestList_UpdateHolidaysRequest");
                MessagingCenter.Subscribe<HolidaysRequestViewModel>(this, "HolidaysRequestList_UpdateHolidaysRequest", async (obj) => await UpdateHolidaysRequest());

                var page = new HolidaysRequestView(holidaysRequest, holidaysRequestSummary);
                await Navigation.PushAsync(page);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// A tap on a row goes through the edit path with the tapped request.
        /// </summary>
        async Task ExecuteTapCommand(GetHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                CanExecute = false;
                await ExecuteEditCommand(holidaysRequest);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        void ExecuteOnDisappearingCommand()
        {

        }
        #endregion
        #region Control Methods
        /// <summary>
        /// Runs from the picker setter, so it is async void and handles its own exceptions. The
        /// cast is valid because the setter calls it only for positive values.
        /// </summary>
        async void ChangeYear()
        {
            try
            {
                CanExecute = false;
                if (yearSelected != PickerYearSelectedItem)
                {
                    yearSelected = (int)PickerYearSelectedItem;

                    await LoadData();
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// Loads the summary first, then the requests, and lets exceptions reach the caller, which
        /// displays them.
        /// </summary>
        async Task LoadData()
        {
            try
            {
                await LoadHolidaysSummary();
                await LoadHolidaysRequests();
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        async Task LoadHolidaysRequests()
        {
            try
            {
                // Asks for the logged-in user's requests, passing a one-element year list with the
                // selected year.
                var holidaysrequests = await holidaysRequestBL.GetHolidaysRequestsByUserAsync(
                    SessionData.LoggedUser.Id, new List<int>() { yearSelected });
                this.holidaysrequests = holidaysrequests;
                // With a null or empty result, the list is hidden and the no-requests panel is
                // shown instead. Otherwise the panel is hidden and the list gets a fresh
                // collection.
                if (holidaysrequests == null || holidaysrequests.Count == 0)
                {
                    StackNoHolidaysRequestIsVisible = true;
                    HolidaysRequestsListIsVisible = false;
                }
                else
                {
                    StackNoHolidaysRequestIsVisible = false;
                    HolidaysRequestsListIsVisible = true;
                    HolidaysRequestsListItemsSource = new ObservableCollection<GetHolidaysRequestDTO>(holidaysrequests);
                    // Flags only the first item for its start animation; this runs only when at
                    // least one request exists.
                    HolidaysRequestsListItemsSource[0].AnimationOnStart = true;
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        async void ChangeHolidaysRequest()
        {
            try
            {
                CanExecute = false;
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// NoHolidaysPolicy is set to true before the fetch, so if the call throws, add and edit
        /// stay blocked. A HolidaysPolicyId below 1 means no policy.
        /// </summary>
        async Task LoadHolidaysSummary()
        {
            try
            {
                NoHolidaysPolicy = true;
                holidaysRequestSummary = await holidaysRequestBL
                                                        .GetHolidaysRequestSummaryByUserYear(
                                                                SessionData.LoggedUser.Id, yearSelected);
                if (holidaysRequestSummary.HolidaysPolicyId < 1)
                {
                    NoHolidaysPolicy = true;
                    LabelDaysLeftText = AppResources.HolidaysRequestListPage_NoHolidaysPolicy;

                }
                else
                {
                    NoHolidaysPolicy = false;
                    // Example: DaysPerYear 23 and DaysRequested 5 give daysLeft 18. The label then
                    // reads "18 " followed by the friendly string for HolidaysTypeID.
                    daysLeft = holidaysRequestSummary.DaysPerYear - holidaysRequestSummary.DaysRequested;
                    LabelDaysLeftText = daysLeft + " " + holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Offers the current year Y plus one year on either side, as Y-1, Y and Y+1.
        /// </summary>
        async Task LoadInitValues()
        {
            try
            {
                var years = new List<int>();
                years.Add(DateTime.Today.Year - 1);
                years.Add(DateTime.Today.Year);
                years.Add(DateTime.Today.Year + 1);
                PickerYearItemsSource = new ObservableCollection<int>(years);
                // The assignment runs right to left, so yearSelected already equals Y when the
                // picker setter calls ChangeYear. ChangeYear then skips its reload, and the
                // LoadData call on the next line does the single load.
                PickerYearSelectedItem = yearSelected = DateTime.Today.Year;
                await LoadData();
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Handles the message sent back from the request page. It unsubscribes first, so one
        /// navigation causes one reload, then reloads the summary and list under a loading dialog.
        /// </summary>
        async Task UpdateHolidaysRequest()
        {
            try
            {
                CanExecute = false;
                MessagingCenter.Unsubscribe<HolidaysRequestViewModel>(this, "HolidaysRequestList_UpdateHolidaysRequest");

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadData();
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        #endregion
    }
}

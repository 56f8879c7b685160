/*
 * Shows the workdays the logged user may see, grouped by day in a list view, for a date window
 * that starts as 60 days ago through tomorrow. The filter page later replaces that window, and for
 * managers also the user, and then reloads the list. Loads go through LoadWorkdays, which runs the
 * query on a worker task and posts every UI change back to the main thread. Adding (for
 * non-managers) and deleting first check the logged user's pending assisted time records and open
 * the confirmation modal instead when any exist. Deletion also refuses when the workday's own user
 * has pending assisted records or any of its records is validated.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Controllers;
using RalleLia.Exceptions;
using RalleLia.Pages.AssistedTimeRecords;
using RalleLia.Components;
using RalleLia.Pages.Workdays;
using RalleLia.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace RalleLia.Pages
{
    public partial class WorkdayListPage : ContentPage
    {
        private GlobalVariables _gv;
        private FilterTimeRecordPage _filterTimeRecordPage;
        private DateTime _filterStartDate;
        private DateTime _filterEndDate;
        private FilterWorkdaysPage _filterWorkdaysPage;
        /// <summary>
        /// Null means no user filter. Only a manager's filter can set it, and LoadWorkdaysAsync
        /// treats values of zero or below as no filter too.
        /// </summary>
        private long? _userId;

        //Variables para manejar el boton seleccionado
        private ViewCell lastCell;

        public WorkdayListPage()
        {
            InitializeComponent();

            _gv = GlobalVariables.Instance;

            // Se inicializa las fechas filtro
            DateTime currentDateTime = DateTime.Now.AddDays(-60);
            // Truncates to midnight so the window covers whole days: a call at 15:30 gives 00:00
            // sixty days earlier.
            _filterStartDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day);

            currentDateTime = DateTime.Now.AddDays(1);
            // The end is midnight of tomorrow, so records from any time today fall inside the
            // window.
            _filterEndDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day);

            _userId = null;
            // The first load runs with no spinner and with isFilteringData false, so an empty
            // result replaces this page with the no-info page instead of showing an alert.
            LoadWorkdays(false, false);

            // Se añade el manejador para cuando se selecciona un item de list view
            WorkdaysList.ItemTapped += WorkdaysList_ItemTapped;

            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            // The items have no text, only icons. Add opens the workday editor or the pending
            // assisted records screen, and search opens the filter page.
            ToolbarItem addToolbarItem = new ToolbarItem("", "add.png", AddWorkdayAsync);
            ToolbarItems.Add(addToolbarItem);

            ToolbarItem removeToolbarItem = new ToolbarItem("", "search.png", FilterWorkdaysAsync);
            ToolbarItems.Add(removeToolbarItem);
        }

        /// <summary>
        /// Returns true only when the logged user has time record assistance and the generated
        /// count is above zero. Users without assistance cause no request and get false.
        /// </summary>
        private async Task<bool> HasPendingAssistanceTimeRecordsAsync()
        {
            int numberTimeRecordsGenerated = 0;
            if (_gv.LoggedUser.HasTimeRecordAssistance)
            {
                numberTimeRecordsGenerated = await _gv.GetAssistedTimeRecordsBL().GetNumberAssistedTimeRecordsGeneratedAsync();
            }

            return numberTimeRecordsGenerated > 0;
        }

        /// <summary>
        /// Loads the generated assisted records of the first workday and opens them as an editable
        /// modal with a return button. The push is posted to the main thread, so this method can
        /// return before the modal is shown.
        /// </summary>
        private async Task ShowPendingAssitanceTimeRecordsScreenAsync()
        {
            var assistedTimeRecordsGenerated = await _gv.GetAssistedTimeRecordsBL().
                GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();

            var updatePage = new AssistedTimeRecordConfirmationPage(assistedTimeRecordsGenerated,
                _gv.LoggedUser.Id, readOnly: false, showReturnButton: true);
            updatePage.AssistedTimeRecordsReturnSelected += assistedTimeRecordConfirmationPage_AssistedTimeRecordsReturnSelected;
            Device.BeginInvokeOnMainThread(() => Navigation.PushModalAsync(updatePage));
        }

        /// <summary>
        /// Handles the return button of the modal opened by
        /// ShowPendingAssitanceTimeRecordsScreenAsync by popping it.
        /// </summary>
        void assistedTimeRecordConfirmationPage_AssistedTimeRecordsReturnSelected(Object sender, EventArgs e)
        {
            // Se quita la página
            Navigation.PopModalAsync();
        }

        private async void AddWorkdayAsync()
        {
            try
            {
                // Managers skip the pending assisted record check and go straight to the editor.
                // Both branches subscribe to OnAddEvent, so a saved workday reloads the list with
                // the spinner.
                if (_gv.LoggedUser.Role != ERole.Manager)
                {
                    if (await HasPendingAssistanceTimeRecordsAsync())
                    {
                        await ShowPendingAssitanceTimeRecordsScreenAsync();
                        return;
                    }

                    WorkdayEditPage saveRecordPage = new WorkdayEditPage();
                    saveRecordPage.OnAddEvent += Page_WorkdayAddedEvent;
                    await Navigation.PushAsync(saveRecordPage);
                    
                }
                else
                {
                    WorkdayEditPage saveRecordPage = new WorkdayEditPage();
                    saveRecordPage.OnAddEvent += Page_WorkdayAddedEvent;
                    await Navigation.PushAsync(saveRecordPage);
                }
            }
            catch (NoInternetConnectionException)
            {
                // Only the no-connection exception is handled here; the alert is shown on the
                // application's main page from the main thread.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                    AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
        }

        private async void FilterWorkdaysAsync()
        {
            // Creates a new filter page on each search and keeps it in a field so
            // FilterWorkdaysPage_FilterApplied can read its StartDate, EndDate and UserId.
            _filterWorkdaysPage = new FilterWorkdaysPage();
            _filterWorkdaysPage.FilterApplied += FilterWorkdaysPage_FilterApplied;
            await Navigation.PushAsync(_filterWorkdaysPage);
        }

        private void FilterWorkdaysPage_FilterApplied(object sender, EventArgs e)
        {
            _filterStartDate = _filterWorkdaysPage.StartDate;
            _filterEndDate = _filterWorkdaysPage.EndDate;
            
            // Only managers take the chosen user; the employee and team leader queries never read
            // _userId.
            if (_gv.LoggedUser.Role == ERole.Manager)
            {
                _userId = _filterWorkdaysPage.UserId;
            }

            // Passing isFilteringData as true makes an empty result show a warning and keep this
            // page, rather than leaving it for the no-info page.
            LoadWorkdays(false, true);
        }

        private void Page_WorkdayAddedEvent(object sender, EventArgs e)
        {
            // Se recargan las solicitudes
            LoadWorkdays(true, false);
        }

        /// <summary>
        /// Returns at once and lets the load finish in the background. The spinner is shown and
        /// hidden only when showIndicator is true, and the finally block hides it even when the
        /// load throws.
        /// </summary>
        private void LoadWorkdays(bool showIndicator, bool isFilteringData)
        {
            // Show
            Device.BeginInvokeOnMainThread(() => 
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });

            // Task.Run keeps the network calls off the UI thread, which is why each UI change
            // inside is wrapped in BeginInvokeOnMainThread.
            Task.Run(async () =>
            {
                try
                {
                    await LoadWorkdaysAsync(isFilteringData);
                }
                catch (NoInternetConnectionException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                        AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                    });
                }
                finally
                {
                    // Hide 
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        if (showIndicator)
                        {
                            IndicatorPanel.IsVisible = false;
                            indicator.IsRunning = false;
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Chooses the query by role: managers get all users or the filtered one, employees only
        /// their own id, and team leaders the users assigned to them. A role not listed leaves
        /// workdays null, which takes the empty branch.
        /// </summary>
        private async Task LoadWorkdaysAsync(bool isFilteringData)
        {
            ObservableCollection<TimeRecordWorkDayGroup> workdays = null;

            // Se obtienen los registros de worday 
            switch (_gv.LoggedUser.Role)
            {
                case ERole.Manager:
                    long? userIdFilter = null;
                    // Treats zero or negative ids as no filter: a _userId of 0 sends null and so
                    // queries all users.
                    if (_userId != null && _userId > 0)
                    {
                        userIdFilter = _userId;
                    }
                    workdays = await _gv.GetTimeRecordBL().GetTimeRecordWorkdayGroupByDayAsync(userIdFilter, _filterStartDate, 
                        _filterEndDate);
                    break;
                case ERole.Employee:
                    workdays = await _gv.GetTimeRecordBL().GetTimeRecordWorkdayGroupByDayAsync(_gv.LoggedUser.Id, _filterStartDate, 
                        _filterEndDate);
                    break;
                case ERole.TeamLeader:
                    // Se obtienen los registros de tiempo
                    workdays = await _gv.GetTimeRecordBL().GetTimeRecordWorkdayByAssignedUsersGroupByDayAsync(_filterStartDate, 
                        _filterEndDate);
                    break;
            }

            if (workdays != null && workdays.Count > 0)
            {
                Device.BeginInvokeOnMainThread(() => 
                {
                    // Groups are shown newest first by DateOrder, and each group header is bound
                    // to its DateInText.
                    WorkdaysList.ItemsSource = workdays.OrderByDescending(o => o.DateOrder);
                    WorkdaysList.IsGroupingEnabled = true;
                    WorkdaysList.GroupDisplayBinding = new Binding("DateInText");
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () => 
                {
                    if (isFilteringData)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.Workdays_NoDataForFilterSelected, 
                            AppResources.Alert_Ok);
                    }
                    else
                    {
                        // With no data outside a filter, the no-info page is pushed and this page
                        // is removed from the stack, so going back does not return to an empty
                        // list.
                        await  Navigation.PushAsync(new NoInfoYetPage(NoInfoYetType.WORKDAYS));
                        Navigation.RemovePage(this);
                    }
                });
            }
            
        }

        private async void WorkdaysList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // The tapped item is expected to be a TimeRecordWorkDay inside one of the day
                // groups.
                TimeRecordWorkDay workDay = (TimeRecordWorkDay) e.Item;

                DateTime dateEnd;
                // A workday without an end date is still open, so its details run up to the
                // current time.
                if (workDay.EndDate.HasValue)
                {
                    dateEnd = workDay.EndLocalDate.Value;
                }
                else
                {
                    dateEnd = DateTime.Now;
                }

                TimeRecordListDetailPage detailPage = new TimeRecordListDetailPage(workDay.UserId, workDay.StartLocalDate, 
                    dateEnd, workDay.Id);
                // A deletion made on the detail page reloads this list without the spinner.
                detailPage.OnDeleteEvent += OnDeleteEvent;
                await Navigation.PushAsync(detailPage);
            }
            catch (NoInternetConnectionException)
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                    AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Calls LoadWorkdaysAsync directly with isFilteringData false, so if the deletion emptied
        /// the list this page is swapped for the no-info page.
        /// </summary>
        private async void OnDeleteEvent(object sender, EventArgs e)
        {
            await LoadWorkdaysAsync(false);
        }

        /// <summary>
        /// The sender must be a MenuItem whose CommandParameter is the workday to delete. The
        /// checks run in order: the logged user's pending assisted records, the user's
        /// confirmation, the workday owner's pending assisted records, validated records, and only
        /// then the delete.
        /// </summary>
        private async void OnDelete(object sender, EventArgs e)
        {
            try
            {
                if (await HasPendingAssistanceTimeRecordsAsync())
                {
                    await ShowPendingAssitanceTimeRecordsScreenAsync();
                    return;
                }

                //Show alert to confirm
                var answer = await DisplayAlert(AppResources.Alert_Warning,
                    AppResources.Workdays_ConfirmMessage, AppResources.Alert_Ok, AppResources.Alert_Cancel);

                if (answer)
                {
                    //Show loading panel
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        IndicatorPanel.IsVisible = true;
                        indicator.IsRunning = true;
                    });

                    var menuItem = ((MenuItem)sender);
                    TimeRecordWorkDay workDay = (TimeRecordWorkDay)menuItem.CommandParameter;

                    long numberPendingTimeRecords = await _gv.GetAssistedTimeRecordsBL().
                        GetNumberAssistedTimeRecordsGeneratedForUserAsync(workDay.UserId);

                    // This counts records for the workday's owner, who can differ from the logged
                    // user when a manager or team leader deletes.
                    if (numberPendingTimeRecords > 0)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.Workdays_CannotDeleteAsUserHasPendingAssistedTimeRecords,
                            AppResources.Alert_Ok);
                    }
                    else if (await CheckIfAnyTimeRecordValidatedAsync(workDay.Id))
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.Workdays_CannotDeleteTimeRecordValidated,
                            AppResources.Alert_Ok);
                    }
                    else
                    {
                        // After the delete the list is reloaded, and non-managers are then told
                        // the deletion awaits approval.
                        await _gv.GetTimeRecordBL().DeleteWorkdayAsync(workDay.Id);

                        //Refrest list
                        await LoadWorkdaysAsync(false);

                        if (_gv.LoggedUser.Role != ERole.Manager)
                        {
                            await DisplayAlert(AppResources.Alert_Warning,
                            AppResources.Workdays_PendingApproval, AppResources.Alert_Ok);
                        }
                    }


                    //Hide loading panel
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        IndicatorPanel.IsVisible = false;
                        indicator.IsRunning = false; 
                    });
                }
            }
            catch (NoInternetConnectionException)
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                    AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Stops at the first record that has a ValidationDate. For records [none, set, none] the
        /// loop ends at i = 1 with true, and a null or empty list gives false.
        /// </summary>
        private async Task<bool> CheckIfAnyTimeRecordValidatedAsync(long workDayId)
        {
            bool anyTimeRecordValidated = false;

            var timeRecordsExtended = await _gv.GetTimeRecordBL().GetByWorkDayAsync(workDayId);
            if (timeRecordsExtended != null)
            {
                for (int i = 0; !anyTimeRecordValidated && i < timeRecordsExtended.Count; i++)
                {
                    anyTimeRecordValidated = timeRecordsExtended[i].ValidationDate.HasValue;
                }
            }

            return anyTimeRecordValidated;
        }

        #region region Estilos en el item seleccionado
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs a screen view to analytics each time the page appears, not only the first time.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkdayListPage", "root");
        }

        /// <summary>
        /// Metodo para los cambios de estilo productos de pulsar sobre la celda
        /// </summary>
        /// <param name="sender">Objeto remitente</param>
        /// <param name="e">Variable de eventos</param>
        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            //Se borran los cambios realizados en la anterior celda seleccionada
            if (lastCell != null)
            {
                // Clears the earlier highlight so at most one cell is highlighted at a time.
                lastCell.View.BackgroundColor = Color.Transparent;
            }

            //Se aplican cambios de estilo sobre la celda
            ViewCell viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                // A dynamic resource is used so the highlight follows the current value of
                // ListViewSelectedColor in the resources.
                viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
            }

            //Se guarda la celda antigua seleccionada
            lastCell = viewCell;
        }
        #endregion
    }
}

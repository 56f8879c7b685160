/*
 * Shows one user's time records as either a timeline or a table, with the user's photo and name at
 * the top. Every load is queried in a background task and then applied on the main thread, and the
 * UI step is dropped if the user has switched to the other view meanwhile. The timeline always
 * queries the date range, while the table queries either that range or a single workday, depending
 * on how the page was built. When a workday is given, a toolbar button opens the workday editor;
 * any modification reloads the current view, and a deletion is passed on to the owner before this
 * page closes.
 */
#pragma warning disable RCS1036

using System;
using System.Collections.Generic;
using RalleLia.BL;
using RalleLia.BL.Enums;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Models;
using RalleLia.Pages.AssistedTimeRecords;
using RalleLia.Components;
using RalleLia.Pages.Workdays;
using RalleLia.Resources;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    /// <summary>
    /// Lista de marcajes en Detalle.
    /// </summary>
    public partial class TimeRecordListDetailPage : ContentPage
    {
        #region Attributes
        /// <summary>
        /// Holds the modal confirmation page while it is shown, so the return handler can close it
        /// and drop the reference.
        /// </summary>
        private AssistedTimeRecordConfirmationPage assistedTimeRecordConfirmationPage;
        private GlobalVariables _gv;
        /// <summary>
        /// Start and end of the query range; they can widen after a record is edited so that the
        /// edited record stays inside the range.
        /// </summary>
        private DateTime _filterStartDate;
        private DateTime _filterEndDate;
        private long _userId;
        private long _workDayId;
        /// <summary>
        /// Chooses which query fills the table view; the timeline ignores it and always uses the
        /// date range.
        /// </summary>
        private EDataSource _dataSource;
        private enum EDataSource
        {
            DateInterval,
            Workday
        }

        /// <summary>
        /// Its default value is TimeLine, the first enum member, so a timeline load that finishes
        /// before the constructor assigns this field is still shown.
        /// </summary>
        private EVisualizationType _visualizationType;
        private enum EVisualizationType
        {
            TimeLine,
            Table
        }
        #endregion

        /// <summary>
        /// Evento de jornada eliminada.
        /// </summary>
        public event EventHandler OnDeleteEvent;
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="userId">Usuario seleccionado.</param>
        /// <param name="startDateTime">Fecha inicio filtro.</param>
        /// <param name="endDateTime">Fecha fin filtro.</param>
        /// <param name="workDayId">Jornada.</param>
        public TimeRecordListDetailPage(long userId, DateTime startDateTime, DateTime endDateTime, long? workDayId)
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;
            _userId = userId;
            _dataSource = EDataSource.DateInterval;
            _filterStartDate = startDateTime;
            _filterEndDate = endDateTime;
            // The initial timeline load uses the date range even when a workday id is given.
            LoadTimeRecordsInTimeLine();
            _visualizationType = EVisualizationType.TimeLine;
            // The user's photo and name are fetched in the background and set on the main thread,
            // without blocking construction.
            _ = System.Threading.Tasks.Task.Run(async () =>
            {
                await LoadUserDataAsync();
            });
            // The edit button, and table loading by workday, exist only when a workday id is
            // passed; with null the page stays read-only over the date range.
            if (workDayId.HasValue)
            {
                _workDayId = Convert.ToInt64(workDayId);
                _dataSource = EDataSource.Workday;
                InitializeToolBar();
            }
        }

        #endregion

        #region ToolBar
        /// <summary>
        /// Carga los controles de la barra de herramientas.
        /// </summary>
        private void InitializeToolBar()
        {
            // The edit action is async void, so it catches its own exceptions and shows an alert.
            ToolbarItem toolEdit = new ToolbarItem("", "pencilEdit.png", EditWorkdayAsync, ToolbarItemOrder.Default, 0);
            ToolbarItems.Add(toolEdit);
        }
        #endregion

        #region Navigation

        private async System.Threading.Tasks.Task GoToTimeRecordDetailAsync(long id)
        {
            // A null lookup result leaves the user on this page with no navigation.
            TimeRecordExtended timeRecord = await _gv.GetTimeRecordBL().GetByTimeRecordId(id);
            if (timeRecord != null)
            {
                TimeRecordDetailPage timeRecordDetailPage = new TimeRecordDetailPage(timeRecord);
                // Subscribing lets the list refresh when the record is changed on the detail page.
                timeRecordDetailPage.OnTimeRecordModified += TimeRecordModified;
                _ = Navigation.PushAsync(timeRecordDetailPage, true);
            }
        }

        /// <summary>
        /// Widens the range to include the record's new time, then reloads the current view. For
        /// example, with a range from day 1 to day 7 and the record moved to day 9, the end becomes
        /// day 9. In workday mode the table reload queries by workday id, so the widened range only
        /// matters to the timeline.
        /// </summary>
        private void TimeRecordModified(object sender, TimeRecordExtended timeRecord)
        {
            if (timeRecord.LocalTime < _filterStartDate)
            {
                _filterStartDate = timeRecord.LocalTime;
            }
            if (timeRecord.LocalTime > _filterEndDate)
            {
                _filterEndDate = timeRecord.LocalTime;
            }
            switch (_visualizationType)
            {
                case EVisualizationType.TimeLine:
                    LoadTimeRecordsInTimeLine();
                    break;
                case EVisualizationType.Table:
                    ReloadTableData();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region TimeLine

        private void LoadTimeRecordsInTimeLine()
        {
            // Fire-and-forget: the query runs off the UI thread, and UpdateUITimeLine moves the
            // result onto the main thread.
            _ = System.Threading.Tasks.Task.Run(async () => await LoadTimeRecordsInTimeLineAsync());
        }


        /// <summary>
        /// Método para cargar los datos del usuario.
        /// </summary>
        private async System.Threading.Tasks.Task LoadUserDataAsync()
        {
            User user = await _gv.GetUsersBL().GetByIdAsync(_userId, true);

            if (user != null)
            {
                // The load runs on a background task, so the controls are set on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    PhotoView.Source = user.Replicated.PhotoInfo.UrlLowResPhoto;
                    LabelName.Text = user.Name;
                });
            }
        }


        /// <summary>
        /// Método carga la lista de marcajes debe usar la función load para asignar al padre.
        /// </summary>
        private async System.Threading.Tasks.Task LoadTimeRecordsInTimeLineAsync()
        {
            // A null result is ignored by UpdateUITimeLine, which leaves the previous content in
            // place.
            UpdateUITimeLine(await _gv.GetTimeRecordBL().GetInTimeLineAsync(_userId, _filterStartDate, _filterEndDate));
        }
        #endregion

        #region Grid
        private void LoadTimeRecordsInList()
        {           
            _ = System.Threading.Tasks.Task.Run(async () => await LoadTimeRecordsInListAsync());
        }

        private void LoadTimeRecordsInListByWorkDay()
        {
            _ = System.Threading.Tasks.Task.Run(async () => await LoadTimeRecordsInListByWorkDayAsync());
        }

        /// <summary>
        /// Método carga la lista de marcajes debe usar la función load para asignar al padre.
        /// </summary>
        private async System.Threading.Tasks.Task LoadTimeRecordsInListAsync()
        {
            UpdateListUI(await _gv.GetTimeRecordBL().GetTimeRecordByUserAsync(_userId, _filterStartDate, _filterEndDate));
        }
        private async System.Threading.Tasks.Task LoadTimeRecordsInListByWorkDayAsync()
        {
            // Loads every record of the workday, independent of the date range.
            UpdateListUI(await _gv.GetTimeRecordBL().GetByWorkDayAsync(_workDayId));

        }
        #endregion

        #region Actions
        private void Handle_TimeLineClicked(object sender, EventArgs e)
        {
            // The load starts before the mode changes, but the UI step runs later on the main
            // thread and reads the mode then. It therefore sees TimeLine once this handler
            // returns.
            LoadTimeRecordsInTimeLine();
            BtnGrid.BackgroundColor = RentariaColors.ButtonUnPressed;
            BtnTimeLine.BackgroundColor = RentariaColors.ButtonPressed;
            _visualizationType = EVisualizationType.TimeLine;
        }

        private void ReloadTableData()
        {
            // Picks the table query based on whether the page was opened for a workday or a date
            // range.
            switch (_dataSource)
            {
                case EDataSource.DateInterval:
                    LoadTimeRecordsInList();
                    break;
                case EDataSource.Workday:
                    LoadTimeRecordsInListByWorkDay();
                    break;
                default:
                    break;
            }
        }

        private void Handle_TableClicked(object sender, EventArgs e)
        {
            // Like the timeline handler, the mode set below is in place before the queued UI
            // update checks it.
            ReloadTableData();
            BtnGrid.BackgroundColor = RentariaColors.ButtonPressed;
            BtnTimeLine.BackgroundColor = RentariaColors.ButtonUnPressed;
            _visualizationType = EVisualizationType.Table;
        }
        #endregion

        #region TimeLine_Update
        private void UpdateUITimeLine(TimeRecordTimeLine timeLine)
        {
            if (timeLine != null)
            {               
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Discards a result that arrives after the user has switched to the table, so
                    // a slow load cannot replace the visible view.
                    if (_visualizationType != EVisualizationType.TimeLine)
                    {
                        return;
                    }
                    TimeRecordTimeLineViewer timeLineViewer = new TimeRecordTimeLineViewer(timeLine);

                    if (timeLineViewer != null)
                    {
                        // Replaces any earlier timeline, so repeated reloads never stack viewers.
                        StackTimeLine.Children.Clear();
                        StackTimeLine.Children.Add(timeLineViewer.Get());
                        ScrollTimeLine.IsVisible = true;
                        StackList.IsVisible = false;
                    }

                    // Tapping an entry opens the detail page for that record id, which is fetched
                    // again by the navigation method.
                    timeLineViewer.ActionClicked += async (object sender, TimeRecordActionClickedEventArgs e) =>
                    {
                        await GoToTimeRecordDetailAsync(e.TimeRecordId);
                    };
                });
            }
        }

        #endregion

        #region List_Update
        /// <summary>
        /// Carga la lista con datos y la deja visible.
        /// </summary>
        /// <param name="list">Lista a cargar.</param>
        private void UpdateListUI(List<TimeRecordExtended> list)
        {
            // The catch only covers queuing the work; exceptions thrown inside the lambda happen
            // later on the main thread, outside this block.
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Drops a late result if the timeline has been selected since the load began.
                    if (_visualizationType != EVisualizationType.Table)
                    {
                        return;
                    }
                    // Detaching before attaching keeps exactly one ItemTapped subscription however
                    // many times the list is reloaded.
                    TimeRecordList.ItemTapped -= HandleItemSelected;
                    TimeRecordList.ItemsSource = list;
                    ScrollTimeLine.IsVisible = false;
                    StackList.IsVisible = true;
                    TimeRecordList.ItemTapped += HandleItemSelected;
                });
            }
            catch (Exception)
            {
            }
        }

        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
          
            // Tapped items are the TimeRecordExtended objects from ItemsSource, so the cast
            // matches what UpdateListUI assigns.
            TimeRecordDetailPage timeRecordDetailPage = new TimeRecordDetailPage((TimeRecordExtended)e.Item);
            timeRecordDetailPage.OnTimeRecordModified += TimeRecordModified;
            this.Navigation.PushAsync(timeRecordDetailPage, true);
        }
        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs a screen view each time the page appears, including when returning from detail
            // or edit pages.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(TimeRecordListDetailPage), "root");
        }

        private async System.Threading.Tasks.Task<bool> HasPendingAssistanceTimeRecordsAsync()
        {
            int pending = 0;

            // Users without time record assistance get false without any query.
            if (_gv.LoggedUser.HasTimeRecordAssistance)
            {
                pending = await _gv.GetAssistedTimeRecordsBL().GetNumberAssistedTimeRecordsGeneratedAsync();
            }

            return pending > 0;
        }
        private async System.Threading.Tasks.Task ShowPendingAssitanceTimeRecordsScreenAsync()
        {
            // The modal is built from the generated assisted records of the first workday and is
            // tied to the logged-in user's id.
            List<AssistedTimeRecordGeneratedDTO> listAssistedTimeRecordsGeneratedDTO = await _gv.GetAssistedTimeRecordsBL().GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();
            this.assistedTimeRecordConfirmationPage = new AssistedTimeRecordConfirmationPage(listAssistedTimeRecordsGeneratedDTO, _gv.LoggedUser.Id, false, true);
            this.assistedTimeRecordConfirmationPage.AssistedTimeRecordsReturnSelected += assistedTimeRecordConfirmationPage_AssistedTimeRecordsReturnSelected;

            // Pushed on the main thread because the code after the await may still be running on a
            // background thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                Navigation.PushModalAsync(this.assistedTimeRecordConfirmationPage, true);
            });
        }

        void assistedTimeRecordConfirmationPage_AssistedTimeRecordsReturnSelected(object sender, EventArgs e)
        {
            // Closes the confirmation modal and releases it; the workday editor is not opened
            // afterwards, so the user must tap edit again.
            Navigation.PopModalAsync();
            this.assistedTimeRecordConfirmationPage = null;
        }
        private async void EditWorkdayAsync()
        {
            try
            {
                // Pending assisted records are only checked when viewing one's own records. If any
                // exist, they must be confirmed first, and editing is skipped.
                if (_userId == _gv.LoggedUser.Id)
                {
                    if (await HasPendingAssistanceTimeRecordsAsync())
                    {
                        await ShowPendingAssitanceTimeRecordsScreenAsync();
                        return;
                    }
                }
                WorkdayEditPage workdayEditPage = new WorkdayEditPage(_userId, _workDayId);
                // Both subscriptions let this page react to the editor: a modification reloads the
                // data, and a deletion closes this page.
                workdayEditPage.OnModifiedEvent += ModifiedEvent;
                workdayEditPage.OnDeleteEvent += DeleteEvent;
                _ = Navigation.PushAsync(workdayEditPage, true);

            }
            catch (Exception)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Any failure while checking pending records or opening the editor ends here,
                    // and the user sees a generic error alert.
                    App.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
        }

        private void ModifiedEvent(object sender, EventArgs e)
        {
            // Reloads whichever view is visible, with the same dispatch as after a single record
            // edit but without widening the range.
            switch (_visualizationType)
            {
                case EVisualizationType.TimeLine:
                    LoadTimeRecordsInTimeLine();
                    break;
                case EVisualizationType.Table:
                    ReloadTableData();
                    break;
                default:
                    break;
            }
        }

        private void DeleteEvent(object sender, EventArgs e)
        {
            // Notifies the owner with null event args, then pops this page so it no longer shows a
            // workday that has been deleted.
            if (OnDeleteEvent != null)
            {
                OnDeleteEvent.Invoke(this, null);
            }
            _ = Navigation.PopAsync(true);
        }



    }
}

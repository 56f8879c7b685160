/*
 * Shows one user's time records for a window of days, either as a timeline grid handed to the page
 * through a callback or as a bindable list, and opens a detail page for a chosen record. The
 * appearing and timeline commands first compute the date window and then load the timeline. The
 * table command reuses the window stored by the last timeline load, so a timeline load has to run
 * before it. All three commands share the CanExecute flag, which greys them out while one runs and
 * is restored in finally. Errors reach the command handlers and are shown through the messaging
 * service.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Styles;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class EmployeeLastActivityViewModel : BaseViewModel
    {
        #region Atributos y Propiedades

        /// <summary>
        /// Both default to null in the constructor, and the loads and every catch block dereference
        /// them, so the page must pass real instances.
        /// </summary>
        private MessagingService messagingService;
        private TimeRecordsBL timeRecordsBL;
        /// <summary>
        /// Records which presentation the last load produced: TimeLine or Table.
        /// </summary>
        private EVisualizationType visualizationType;
        /// <summary>
        /// The window bounds are written only by LoadTimeRecords and read by both loaders, so the
        /// table keeps whatever window the last timeline load computed.
        /// </summary>
        private DateTime filterStartDate;
        private DateTime filterEndDate;

        public INavigation Navigation { get; set; }
        /// <summary>
        /// Supplied by the page to place the built Grid in its layout; it is invoked on every
        /// timeline load, so it must be set before the appearing command runs.
        /// </summary>
        public Action<Grid> PopulateTimeLine { get; set; }
        /// <summary>
        /// Its Name, photo URL, workday status and Id are read without null checks, so it must be
        /// assigned before the appearing command runs.
        /// </summary>
        public User User { get; set; }

        private bool canExecute;
        public bool CanExecute
        {
            get => canExecute;
            // Raising ChangeCanExecute makes bound buttons re-query the predicate, so they disable
            // while an operation runs and enable again afterwards.
            set
            {
                this.SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                TimeLineCommand.ChangeCanExecute();
                TableCommand.ChangeCanExecute();
            }
        }

        private string lblNameText;
        public string LblNameText
        {
            get => lblNameText;
            set
            {
                SetProperty(ref lblNameText, value);
            }
        }

        private string profilePhotoPhoto;
        public string ProfilePhotoPhoto
        {
            get => profilePhotoPhoto;
            set
            {
                SetProperty(ref profilePhotoPhoto, value);
            }
        }

        private EWorkDayStatus profilePhotoStatus;
        public EWorkDayStatus ProfilePhotoStatus
        {
            get => profilePhotoStatus;
            set
            {
                SetProperty(ref profilePhotoStatus, value);
            }
        }

        private bool scrollTimeLineIsVisible;
        public bool ScrollTimeLineIsVisible
        {
            get => scrollTimeLineIsVisible;
            set
            {
                SetProperty(ref scrollTimeLineIsVisible, value);
            }
        }

        private bool stackListIsVisible;
        public bool StackListIsVisible
        {
            get => stackListIsVisible;
            set
            {
                SetProperty(ref stackListIsVisible, value);
            }
        }

        private Color btnGridBackgroundColor;
        public Color BtnGridBackgroundColor
        {
            get => btnGridBackgroundColor;
            set
            {
                SetProperty(ref btnGridBackgroundColor, value);
            }
        }

        private Color btnTimeLineBackgroundColor;
        public Color BtnTimeLineBackgroundColor
        {
            get => btnTimeLineBackgroundColor;
            set
            {
                SetProperty(ref btnTimeLineBackgroundColor, value);
            }
        }

        private ObservableCollection<TimeRecordExtended> timeRecordListItemsSource;
        public ObservableCollection<TimeRecordExtended> TimeRecordListItemsSource
        {
            get => timeRecordListItemsSource;
            set
            {
                SetProperty(ref timeRecordListItemsSource, value);
            }
        }

        private TimeRecordExtended timeRecordListSelectedItem;
        public TimeRecordExtended TimeRecordListSelectedItem
        {
            get => timeRecordListSelectedItem;
            set
            {
                // Any assignment triggers navigation, including setting it back to null, which
                // TimeRecordChange ignores.
                SetProperty(ref timeRecordListSelectedItem, value);
                TimeRecordChanging();
            }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command TimeLineCommand { get; }
        public Command TableCommand { get; }

        #endregion

        #region Constructor

        public EmployeeLastActivityViewModel(MessagingService _messagingService = null, TimeRecordsBL _timeRecordsBL = null)
        {
            // The backing fields are set directly because the CanExecute setter calls
            // ChangeCanExecute on commands that are not created until further down.
            canExecute = true;
            // The timeline button starts highlighted to match the timeline that the appearing
            // command loads.
            btnGridBackgroundColor = RentariaColors.ButtonUnPressed;
            btnTimeLineBackgroundColor = RentariaColors.ButtonPressed;

            messagingService = _messagingService;
            timeRecordsBL = _timeRecordsBL;

            Title = AppResources.EmployeeLastActivity_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(),
                () => CanExecute);

            // This command has no predicate, so CanExecute does not affect it.
            OnDisappearingCommand = new Command(
                () => ExecuteOnDisappearingCommand());

            TimeLineCommand = new Command(async () => await ExecuteTimeLineCommand(),
                () => CanExecute);

            TableCommand = new Command(async () => await ExecuteTableCommand(),
                () => CanExecute);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Fills the header from User and then loads the timeline, all while the loading dialog is
        /// shown; disposing the dialog at the end of the using block hides it, even on error.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    LblNameText = User.Name;
                    ProfilePhotoPhoto = User.Replicated.PhotoInfo.UrlLowResPhoto;
                    ProfilePhotoStatus = User.WorkdayStatus;

                    await LoadTimeRecords();

                    visualizationType = EVisualizationType.TimeLine;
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

        private void ExecuteOnDisappearingCommand()
        {

        }

        /// <summary>
        /// Recomputes the window from the current time before reloading, then highlights the
        /// timeline button.
        /// </summary>
        private async Task ExecuteTimeLineCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadTimeRecords();

                    BtnGridBackgroundColor = RentariaColors.ButtonUnPressed;
                    BtnTimeLineBackgroundColor = RentariaColors.ButtonPressed;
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

        /// <summary>
        /// Unlike the timeline command, this does not recompute the window; it queries with the
        /// stored bounds and then highlights the table button.
        /// </summary>
        private async Task ExecuteTableCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadTimeRecordsInListAsync();

                    BtnGridBackgroundColor = RentariaColors.ButtonPressed;
                    BtnTimeLineBackgroundColor = RentariaColors.ButtonUnPressed;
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

        /// <summary>
        /// The window runs from midnight two days ago to midnight tomorrow: at 14:30 on day D,
        /// start is D-2 00:00 and end is D+1 00:00, covering D-2, D-1 and all of D.
        /// </summary>
        private async Task LoadTimeRecords()
        {
            try
            {
                // Filtro de fecha
                DateTime initialDate = DateTime.Now.AddDays(-2);
                filterStartDate = new DateTime(initialDate.Year, initialDate.Month, initialDate.Day);
                DateTime lastDate = DateTime.Now.AddDays(1);
                filterEndDate = new DateTime(lastDate.Year, lastDate.Month, lastDate.Day);

                await LoadTimeRecordsAsync();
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

        private async Task LoadTimeRecordsAsync()
        {
            try
            {
                visualizationType = EVisualizationType.TimeLine;

                // The timeline data comes from the business layer for this user and the stored
                // window.
                TimeRecordTimeLine data = await timeRecordsBL.GetInTimeLineAsync(User.Id, filterStartDate, filterEndDate);

                TimeRecordTimeLineViewer timeRecordTimeLineViewer = new TimeRecordTimeLineViewer(data);

                // The viewer builds the Grid, and the page places it through the callback before
                // visibility switches to the timeline.
                PopulateTimeLine(timeRecordTimeLineViewer.Get());

                ScrollTimeLineIsVisible = true;
                StackListIsVisible = false;

                // Each load creates a new viewer, so the handler attaches to that instance only; a
                // click on a timeline entry opens its detail by id.
                timeRecordTimeLineViewer.ActionClicked += async (object sender, TimeRecordActionClickedEventArgs e) =>
                {
                    await GoToTimeRecordDetailAsync(e.TimeRecordId);
                    return;
                };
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

        private async Task LoadTimeRecordsInListAsync()
        {
            try
            {
                visualizationType = EVisualizationType.Table;

                // The list view gets records for the same user and window from a separate
                // business-layer query.
                List<TimeRecordExtended> data = await timeRecordsBL.GetTimeRecordByUserAsync(User.Id, filterStartDate, filterEndDate);

                // A new collection is assigned, so the binding sees one property change instead of
                // per-item updates.
                TimeRecordListItemsSource = new ObservableCollection<TimeRecordExtended>(data);

                ScrollTimeLineIsVisible = false;
                StackListIsVisible = true;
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
        /// Refetches the record by id before navigating; when the lookup returns null, no page is
        /// pushed. It sets CanExecute itself because it runs from a click handler rather than a
        /// command.
        /// </summary>
        private async Task GoToTimeRecordDetailAsync(long id)
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    TimeRecordExtended timeRecord = await timeRecordsBL.GetByTimeRecordId(id);

                    if (timeRecord != null)
                    {
                        TimeRecordDetailView timeRecordDetailView = new TimeRecordDetailView(timeRecord);
                        await Navigation.PushAsync(timeRecordDetailView);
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

        /// <summary>
        /// async void because it is started from a property setter, which cannot await; all
        /// exceptions are caught here because the caller cannot observe them.
        /// </summary>
        private async void TimeRecordChanging()
        {
            try
            {
                await TimeRecordChange();
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        private async Task TimeRecordChange()
        {
            try
            {
                // Null arrives when the selection is cleared, and then nothing happens.
                if (TimeRecordListSelectedItem == null)
                    return;

                // The selected list item itself is handed to the detail page without refetching,
                // unlike the timeline path, which looks the record up by id.
                TimeRecordDetailView timeRecordDetailView = new TimeRecordDetailView(TimeRecordListSelectedItem);
                await Navigation.PushAsync(timeRecordDetailView);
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

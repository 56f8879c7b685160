/*
 * Loads the change history of one time record and turns each history entry into a display item for
 * a list. The record is identified by TimeRecordId, which the page sets. On appearing, the code
 * fetches the entries from TimeRecordsBL and formats the requested and approved local dates as
 * text. It picks an icon and a title from the operation type, then replaces
 * HistoryInfoListItemsSource with a new collection. CanExecute stops the appearing command from
 * starting again while a load is running, and failures are shown through MessagingService.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Plugin.Geolocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class TimeRecordHistoryInfoViewModel : BaseViewModel
    {
        private MessagingService messagingService;
        private TimeRecordsBL timeRecordsBL;
        public TimeRecordHistoryInfoViewModel(
            MessagingService _messagingService = null,
            TimeRecordsBL _timeRecordsBL = null)
        {
            messagingService = _messagingService;
            timeRecordsBL = _timeRecordsBL;

            Title = AppResources.TimeRecordHistory_Title;

            OnAppearingCommand = new Command(
                async () => await ExecuteOnAppearingCommand(),
                () => { return CanExecute; });

            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
        }

        #region READ PROPS ***********************************************
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Must be set before the page appears, because it is the only input to the history query.
        /// </summary>
        public Int64 TimeRecordId { get; set; }
        #endregion

        #region WRITE PROPS ***********************************************
        private bool canExecute = true;
        /// <summary>
        /// Only the appearing command uses this flag as its predicate.
        /// </summary>
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
            }
        }
        /// <summary>
        /// The whole collection is replaced on each load rather than changed in place, so a binding
        /// sees one property change per load.
        /// </summary>
        private ObservableCollection<TimeRecordHistoryItem> historyInfoListItemsSource;
        public ObservableCollection<TimeRecordHistoryItem> HistoryInfoListItemsSource
        {
            get => historyInfoListItemsSource;
            set
            {
                SetProperty(ref historyInfoListItemsSource, value);
            }
        }
        #endregion

        #region COMMANDS ***********************************************
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        #endregion

        #region COMMAND EXECUTION **************************************
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // The loading dialog stays open while the entries are fetched and converted, and
                // it closes before any error message is shown.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Get the history of the time record
                    List<HistoricalTimeRecordDTO> historicalTimeRecords = await timeRecordsBL.GetTimeRecordHistoryById(TimeRecordId);
                    List<TimeRecordHistoryItem> historicalTimeRecordsInText = new List<TimeRecordHistoryItem>();

                    foreach (var item in historicalTimeRecords)
                    {
                        TimeRecordHistoryItem historicalTimeRecordInText = new TimeRecordHistoryItem();
                        
                        // Initialize Simple text properties
                        historicalTimeRecordInText.RequestedOnInText = item.OperationRequestedOnLocalDate.ToString("f");
                        // Approval text and user are filled only when an approval date exists.
                        // ShowApprovedData is derived from that text, so it is false when there
                        // was no approval.
                        if (item.OperationApprovedOnLocalDate != null)
                        {
                            historicalTimeRecordInText.ApprovedOnInText = Convert.ToDateTime(item.OperationApprovedOnLocalDate).ToString("f");
                            historicalTimeRecordInText.ApprovedBy = item.OperationApprovedByUserName;
                        }
                        historicalTimeRecordInText.ShowApprovedData = !string.IsNullOrEmpty(historicalTimeRecordInText.ApprovedOnInText);

                        // Initialize Image property and operation title
                        switch (item.OperationType)
                        {
                            case EOperationType.ADD:
                                historicalTimeRecordInText.OperationImageUrl = "add32_orange.png";
                                historicalTimeRecordInText.Title = AppResources.TimeRecordHistory_OperationAdd + " (" + item.OperationDoneByUserName + ")";
                                break;
                            case EOperationType.UPDATE:
                                historicalTimeRecordInText.OperationImageUrl = "update32_orange.png";
                                historicalTimeRecordInText.Title = AppResources.TimeRecordHistory_OperationUpdated + " (" + item.OperationDoneByUserName + ")";
                                break;
                            case EOperationType.VALIDATE:
                                historicalTimeRecordInText.OperationImageUrl = "validate32_orange.png";
                                historicalTimeRecordInText.Title = AppResources.TimeRecordHistory_OperationValidated + " (" + item.OperationDoneByUserName + ")";
                                break;
                            case EOperationType.UNVALIDATE:
                                historicalTimeRecordInText.OperationImageUrl = "unvalidate32_orange.png";
                                historicalTimeRecordInText.Title = AppResources.TimeRecordHistory_OperationUnvalidated + " (" + item.OperationDoneByUserName + ")";
                                break;
                        }

                        historicalTimeRecordsInText.Add(historicalTimeRecordInText);
                    }

                    // The items are built in a plain list and wrapped once, so the new collection
                    // is assigned fully populated.
                    HistoryInfoListItemsSource = new ObservableCollection<TimeRecordHistoryItem>(historicalTimeRecordsInText);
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
        /// Does nothing; it exists only so the page has a command to bind on disappearing.
        /// </summary>
        private void ExecuteOnDisappearingCommand() { }
        #endregion
    }
}

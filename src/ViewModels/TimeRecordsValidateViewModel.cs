/*
 * Shows the time records not yet validated and lets the user validate the checked ones.
 * LoadTimeRecords fetches the pending records and switches between the list and the
 * nothing-pending panel. It also resets the page toolbar through two callbacks that the page
 * assigns. ValidateCommand asks for confirmation, validates each checked record one call at a
 * time, reloads the pending list and reports success. OnAppearingCommand runs the same load under
 * a loading overlay, and Navigation, ClearToolbarItems and AddValidateToToolbarItems are set by
 * the page.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.MessageService;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class TimeRecordsValidateViewModel : BaseViewModel
    {
        MessagingService messagingService;

        TimeRecordsBL timeRecordsBL;

        bool canExecute = true;
        /// <summary>
        /// Both guarded commands re-query this flag on every change, so bound controls are disabled
        /// while either runs.
        /// </summary>
        public bool CanExecute { get => canExecute; set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); ValidateCommand.ChangeCanExecute();} }

        bool stackListIsVisible;
        /// <summary>
        /// The two visibility flags are set as a pair by LoadTimeRecords, with exactly one true
        /// after a load. Before the first load, both are false.
        /// </summary>
        public bool StackListIsVisible { get => stackListIsVisible; set { SetProperty(ref stackListIsVisible, value); } }

        bool stackNoPendingIsVisible;
        public bool StackNoPendingIsVisible { get => stackNoPendingIsVisible; set { SetProperty(ref stackNoPendingIsVisible, value); } }

        /// <summary>
        /// List row that pairs one record with a Checked flag the user can toggle; ValidateCommand
        /// reads Checked to choose which records to send.
        /// </summary>
        public class TimeRecordValidateViewModelItem
        { 
            public bool Checked { get; set; }
            public TimeRecordExtended TimeRecord { get; set; }
        }

        ObservableCollection<TimeRecordValidateViewModelItem> timeRecordListItemsSource;
        public ObservableCollection<TimeRecordValidateViewModelItem> TimeRecordListItemsSource { get => timeRecordListItemsSource; set { SetProperty(ref timeRecordListItemsSource, value); } }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Callbacks supplied by the page, so this view model can change toolbar items;
        /// LoadTimeRecords invokes them directly.
        /// </summary>
        public System.Action ClearToolbarItems { get; set; }
        public System.Action AddValidateToToolbarItems { get; set; }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command ValidateCommand { get; }

        public TimeRecordsValidateViewModel(MessagingService _messagingService = null, TimeRecordsBL _timeRecordsBL = null)
        {
            messagingService = _messagingService;
            timeRecordsBL = _timeRecordsBL;

            Title = "";

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            ValidateCommand = new Command(async () => await ExecuteValidateCommand(), () => { return CanExecute; });

            StackNoPendingIsVisible = false;
        }

        /// <summary>
        /// Runs the load inside a loading overlay that is disposed when the block exits, including
        /// when the load throws.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    await LoadTimeRecords();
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
        /// Cancelling the confirmation does nothing but re-enable the commands. On confirm, checked
        /// rows are validated in order. If a call throws, the remaining rows are skipped and
        /// earlier validations stay. In that case the list is not reloaded, and the error is shown
        /// instead of the success message.
        /// </summary>
        async Task ExecuteValidateCommand()
        {
            try
            {
                CanExecute = false;

                if(await UserDialogs.Instance.ConfirmAsync(AppResources.TimeRecordsValidate_ConfirmValidation, AppResources.Alert_Warning, AppResources.Alert_Ok, AppResources.Alert_Cancel))
                {
                    foreach (TimeRecordValidateViewModelItem timeRecordVM in TimeRecordListItemsSource)
                    {
                        if(timeRecordVM.Checked)
                            await timeRecordsBL.ValidateTimeRecordAsync(timeRecordVM.TimeRecord.Id);
                    }

                    // Reloading rebuilds the rows from GetTimeRecordsNotValidatedAsync, which
                    // resets every row to checked and refreshes the toolbar.
                    await LoadTimeRecords();

                    await messagingService.ShowInfoAsync(AppResources.TimeRecordsValidate_ValidatedSuccessfully);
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

        void ExecuteOnDisappearingCommand()
        {

        }

        /// <summary>
        /// Chooses between two states by count. With 0 pending records, it hides the list, shows
        /// the nothing-pending panel and clears the toolbar. With 3 records, it builds three rows,
        /// all checked by default, and shows the list. It then clears the toolbar before adding the
        /// validate item back.
        /// </summary>
        async Task LoadTimeRecords()
        {
            List<TimeRecordExtended> timeRecords = await timeRecordsBL.GetTimeRecordsNotValidatedAsync();

            // In this branch the previous collection is left in place; only its visibility
            // changes.
            if(timeRecords.Count == 0)
            {
                StackListIsVisible = false;
                StackNoPendingIsVisible = true;
                ClearToolbarItems();
            }
            else
            {
                // A fresh collection is assigned through the setter before the rows are added, so
                // the view switches to the new instance and then receives an add notification per
                // row.
                TimeRecordListItemsSource = new ObservableCollection<TimeRecordValidateViewModelItem>();
                foreach (TimeRecordExtended timeRecord in timeRecords)
                {
                    TimeRecordValidateViewModelItem timeRecordVM = new TimeRecordValidateViewModelItem();
                    timeRecordVM.Checked = true;
                    timeRecordVM.TimeRecord = timeRecord;
                    TimeRecordListItemsSource.Add(timeRecordVM);
                }
                StackListIsVisible = true;
                StackNoPendingIsVisible = false;
                ClearToolbarItems();
                AddValidateToToolbarItems();
            }
        }

    }
}

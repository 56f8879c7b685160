/*
 * Drives the list of a customer's work leaves. Appearing loads the list behind a loading dialog
 * and flags the first row for a start animation. Delete and enable/disable change a leave through
 * WorkLeavesBL and then reload the whole list. Add and tap open WorkLeavesView, passing null for a
 * new leave or the tapped item for editing. Every command is gated by the shared CanExecute flag,
 * which is cleared while an operation runs and restored in finally. RentariaException errors are
 * shown as messages and other errors as warnings.
 */
using System;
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
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkLeavesListViewModel : BaseViewModel
    {
        MessagingService messagingService;
        WorkLeavesBL workLeavesBL;
        private bool canExecute = true;
        ObservableCollection<WorkLeave> workLeavesListItemsSource;


        public INavigation Navigation { get; set; }
        /// <summary>
        /// All item and page commands share this one flag. The setter re-evaluates each gated
        /// command so every bound control is disabled together while any operation runs.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                EnableDisableCommand.ChangeCanExecute();
                AddCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
            }
        }
        public ObservableCollection<WorkLeave> WorkLeavesListItemsSource
        {
            get { return workLeavesListItemsSource; }
            set
            {
                SetProperty(ref workLeavesListItemsSource, value);
            }
        }
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command DeleteCommand { get; }
        public Command EnableDisableCommand { get; }
        public Command AddCommand { get; }
        public Command TapCommand { get; }

        /// <summary>
        /// The services default to null but are dereferenced without checks, so the creator must
        /// pass both.
        /// </summary>
        public WorkLeavesListViewModel(MessagingService _messagingService = null, WorkLeavesBL _workLeavesBL = null)
        {
            messagingService = _messagingService;
            workLeavesBL = _workLeavesBL;

            Title = AppResources.WorkLeavesList_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            // DeleteCommand, EnableDisableCommand and TapCommand receive the row's WorkLeave as
            // the command parameter. Their predicates ignore it and depend only on CanExecute.
            DeleteCommand = new Command<WorkLeave>(async (workLeave) => await ExecuteDeleteCommand(workLeave), (workLeave) => CanExecute);
            EnableDisableCommand = new Command<WorkLeave>(async (workLeave) => await ExecuteEnableDisableCommand(workLeave), (workLeave) => CanExecute);
            AddCommand = new Command(async () => await ExecuteAddCommand(), () => CanExecute);
            TapCommand = new Command<WorkLeave>(async (workLeave) => await ExecuteTapCommand(workLeave), (workLeave) => CanExecute);
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // Disposing the loading handle closes the dialog. Because the using sits inside
                // the try, the dialog is already gone when a catch block shows an error.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Passing true marks this as the first load, so only this path triggers the
                    // first-row animation.
                    await LoadWorkLeaves(true);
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

        private async Task ExecuteDeleteCommand(WorkLeave workLeave)
        {
            try
            {
                CanExecute = false;

                // Nothing is deleted unless the user confirms; a cancel just falls through to
                // finally.
                var confirm = await UserDialogs.Instance.ConfirmAsync(AppResources.WorkLeavesListPage_DeleteConfirmation, AppResources.WorkLeavesListPage_DeleteConfirmationTitle, AppResources.Delete, AppResources.Cancel);

                if (confirm)
                {
                    using (UserDialogs.Instance.Loading(AppResources.Loading))
                    {
                        if (workLeave != null)
                        {
                            await workLeavesBL.DeleteWorkLeaveAsync(workLeave.Id);
                            // After a deletion the list is rebuilt from the server rather than
                            // edited locally. Passing false suppresses the start animation.
                            await LoadWorkLeaves(false);
                        }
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

        private async Task ExecuteEnableDisableCommand(WorkLeave workLeave)
        {
            try
            {
                CanExecute = false;

                // Only disabling asks for confirmation; re-enabling a disabled leave proceeds
                // straight away.
                if (workLeave.Enabled)
                {
                    var confirm = await UserDialogs.Instance.ConfirmAsync(AppResources.WorkLeavesListPage_DisabledConfirmation, AppResources.WorkLeavesListPage_DisabledConfirmationTitle, AppResources.WorkLeavesListPage_Disable, AppResources.Cancel);

                    if (!confirm) return;
                }

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (workLeave != null)
                    {                        
                        // The flag is flipped on the shared item before the update is sent. If
                        // UpdateWorkLeaveAsync throws, the catch flips it back so the row matches
                        // the stored state, then rethrows so the outer handlers report the error.
                        workLeave.Enabled = !workLeave.Enabled;
                        try
                        {
                            await workLeavesBL.UpdateWorkLeaveAsync(workLeave);
                        }
                        catch
                        {
                            workLeave.Enabled = !workLeave.Enabled;
                            throw;
                        }
                        await LoadWorkLeaves(false);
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

        private async Task ExecuteAddCommand()
        {
            try
            {
                CanExecute = false;

                // A null argument opens the editor for a new leave, while TapCommand passes the
                // tapped item instead.
                WorkLeavesView view = new WorkLeavesView(null);
                await Navigation.PushAsync(view);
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

        private async Task ExecuteTapCommand(WorkLeave workLeave)
        {
            try
            {
                CanExecute = false;

                WorkLeavesView view = new WorkLeavesView(workLeave);
                await Navigation.PushAsync(view);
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
        /// Each call replaces the collection with a new ObservableCollection, so bindings see a
        /// property change rather than item-level changes. With isFirstTime true and, say, 3 leaves
        /// returned, only element 0 gets AnimationOnStart; an empty result sets nothing. Errors are
        /// rethrown to the calling command's handlers.
        /// </summary>
        private async Task LoadWorkLeaves(bool isFirstTime)
        {
            try
            {                                             
                var workLeaves = await workLeavesBL.WorkLeaveGetByCustomerAsync();
                WorkLeavesListItemsSource = new ObservableCollection<WorkLeave>(workLeaves);

                if (WorkLeavesListItemsSource.Count > 0 & isFirstTime)
                {
                    WorkLeavesListItemsSource[0].AnimationOnStart = true;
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

        private void ExecuteOnDisappearingCommand()
        {

        }
    }
}

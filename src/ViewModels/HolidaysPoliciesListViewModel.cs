/*
 * Drives the page that lists holidays policies. On appearing it fetches all policies through
 * HolidaysBL, switches between the list and an empty-state panel, and exposes the result as an
 * observable collection. Add, edit and tap push a HolidaysPoliciesView that receives that same
 * collection, and edit and tap also pass the policy Id. Delete asks for confirmation, removes the
 * policy through HolidaysBL and reloads by running the appearing command. Each command body clears
 * CanExecute while it runs and restores it in finally. Navigation is read but never assigned here,
 * so it must be set from outside before add, edit or tap run.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Acr.UserDialogs;

using RalleLia.Views;
using RalleLia.Models;
using RalleLia.MessageService;
using RalleLia.BL;

namespace RalleLia.ViewModels
{
    public class HolidaysPoliciesListViewModel : BaseViewModel
    {
        // Fields
        private MessagingService messagingService;
        /// <summary>
        /// Used for loading all policies and for deleting one; it is assigned only from the
        /// constructor argument.
        /// </summary>
        private HolidaysBL holidaysBL;
        private bool stackNoHolidaysPolicyIsVisible;
        private ObservableCollection<HolidaysPolicy> holidaysPoliciesListItemsSource;
        private HolidaysPolicy selectedHolidaysPolicy;
        /// <summary>
        /// Starts true without going through the setter, so no command notification is raised
        /// before the commands exist.
        /// </summary>
        private bool canExecute = true;
        private bool holidaysPoliciesListIsVisible = true;

        // Properties
        public INavigation Navigation { get; set; }


        /// <summary>
        /// Setting this notifies bindings and then asks each guarded command to re-query its
        /// predicate, so their buttons enable or disable together. The setter dereferences the
        /// commands, so it must not be assigned before the constructor has created them.
        /// OnDisappearingCommand has no predicate and is not refreshed.
        /// </summary>
        public bool CanExecute
        {
            get
            {
                return canExecute;
            }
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
        /// <summary>
        /// Shown only when a load returns null or no policies; LoadHolidaysPolicies keeps it the
        /// inverse of HolidaysPoliciesListIsVisible.
        /// </summary>
        public bool StackNoHolidaysPolicyIsVisible
        {
            get
            {
                return stackNoHolidaysPolicyIsVisible;
            }
            set
            {
                SetProperty(ref stackNoHolidaysPolicyIsVisible, value);
            }
        }
        public bool HolidaysPoliciesListIsVisible
        {
            get
            {
                return holidaysPoliciesListIsVisible;
            }
            set
            {
                SetProperty(ref holidaysPoliciesListIsVisible, value);
            }
        }
        /// <summary>
        /// Replaced as a whole on each non-empty load rather than edited in place; add and edit
        /// hand this instance to HolidaysPoliciesView.
        /// </summary>
        public ObservableCollection<HolidaysPolicy> HolidaysPoliciesListItemsSource
        {
            get
            {
                return holidaysPoliciesListItemsSource;
            }
            set
            {
                SetProperty(ref holidaysPoliciesListItemsSource, value);
            }
        }
        public HolidaysPolicy SelectedHolidaysPolicy
        {
            get
            {
                return selectedHolidaysPolicy;
            }
            set
            {
                SetProperty(ref selectedHolidaysPolicy, value);
            }
        }

        //Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command AddCommand { get; }
        public Command EditCommand { get; }
        public Command DeleteCommand { get; }
        public Command TapCommand { get; }

        //Constructor
        public HolidaysPoliciesListViewModel(MessagingService _messagingService = null, HolidaysBL _holidaysBL = null)
        {
            messagingService = _messagingService;
            holidaysBL = _holidaysBL;

            Title = Resources.AppResources.HolidaysPoliciesListPage_Title;

            // Every command except disappearing uses CanExecute as its predicate, so one flag
            // blocks them all while any of them runs.
            OnAppearingCommand = new Command(
               async () => await ExecuteOnAppearingCommand(),
               () => { return CanExecute; });

            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            AddCommand = new Command(
                async () => await ExecuteAddCommand(),
                () => { return CanExecute; });

            // Command<HolidaysPolicy> passes the bound command parameter through typed, so edit,
            // delete and tap receive the chosen policy.
            EditCommand = new Command<HolidaysPolicy>(
                async (holidayPolicy) => await ExecuteEditCommand(holidayPolicy),
                (holidayPolicy) => { return CanExecute; });

            DeleteCommand = new Command<HolidaysPolicy>(
                async (holidayPolicy) => await ExecuteDeleteCommand(holidayPolicy),
                (holidayPolicy) => { return CanExecute; });

            TapCommand = new Command<HolidaysPolicy>(
                async (holidayPolicy) => await ExecuteTapCommand(holidayPolicy),
                (holidayPolicy) => { return CanExecute; });
        }

        //Methods
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Disabled first so that neither a second appearing nor another guarded command
                // can start while the fetch runs; finally restores it even on error.
                CanExecute = false;
                // The loading dialog is disposed when the block exits, including when
                // LoadHolidaysPolicies throws, so it is gone before the error message below is
                // shown.
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    await LoadHolidaysPolicies();
                }
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                await messagingService.ShowMessageAsync(ApiEx);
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

                // The view receives the current collection, which is still null if no load has
                // filled it yet.
                var holidaysPoliciesView = new HolidaysPoliciesView(HolidaysPoliciesListItemsSource);

                await Navigation.PushAsync(holidaysPoliciesView);
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                await messagingService.ShowMessageAsync(ApiEx);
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
        private async Task ExecuteEditCommand(HolidaysPolicy holidayPolicy)
        {
            try
            {
                CanExecute = false;

                // Reads Id directly, so a null parameter raises NullReferenceException, which the
                // general catch turns into a warning.
                var holidaysPoliciesView = new HolidaysPoliciesView(HolidaysPoliciesListItemsSource, holidayPolicy.Id);

                await Navigation.PushAsync(holidaysPoliciesView);
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                await messagingService.ShowMessageAsync(ApiEx);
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
        private async Task ExecuteDeleteCommand(HolidaysPolicy holidayPolicy)
        {
            try
            {
                CanExecute = false;
                // ConfirmAsync returns true only for the Proceed button; Cancel leaves everything
                // untouched.
                var isOk = await UserDialogs.Instance.ConfirmAsync(Resources.AppResources.HolidaysPoliciesPage_AllInformationWillBeDeleted, Resources.AppResources.Alert_Warning, Resources.AppResources.Proceed, Resources.AppResources.Cancel);
                if (isOk)
                {
                    using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                    {
                        await holidaysBL.DeletePolicyAsync(holidayPolicy.Id);
                        // Runs only after the deletion succeeds. Execute does not wait for the
                        // reload, which shows its own loading dialog.
                        OnAppearingCommand.Execute(null);
                    }
                }
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                await messagingService.ShowMessageAsync(ApiEx);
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
        private async Task ExecuteTapCommand(HolidaysPolicy holidayPolicy)
        {
            try
            {
                CanExecute = false;
                // Tap reuses the edit flow; the finally in ExecuteEditCommand sets CanExecute back
                // to true before this method's own finally does it again.
                await ExecuteEditCommand(holidayPolicy);
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                await messagingService.ShowMessageAsync(ApiEx);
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
        /// Nothing happens on disappearing; the command exists only as a binding target.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Called only from the appearing command. It handles no errors itself and passes every
        /// exception up for the caller's message dialogs.
        /// </summary>
        private async Task LoadHolidaysPolicies()
        {
            try
            {
                var holidaysPolicies = await holidaysBL.GetAllPoliciesAsync();
                // Null and empty are treated alike: the empty-state panel is shown, the list is
                // hidden, and the previous items source is left as it was.
                if (holidaysPolicies == null || holidaysPolicies.Count == 0)
                {
                    StackNoHolidaysPolicyIsVisible = true;
                    HolidaysPoliciesListIsVisible = false;
                    return;
                }
                StackNoHolidaysPolicyIsVisible = false;
                HolidaysPoliciesListIsVisible = true;
                // Count is at least one here, so the first item exists for the animation flag set
                // next.
                HolidaysPoliciesListItemsSource = new ObservableCollection<HolidaysPolicy>(holidaysPolicies);

                // FIRST SECTION ANIMATES WHEN USER HAS JUST ENTERED THE PAGE
                HolidaysPoliciesListItemsSource[0].AnimationOnStart = true;
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                throw ApiEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

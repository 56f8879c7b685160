using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using Acr.UserDialogs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using RalleLia.Views;
using RalleLia.Resources;

namespace RalleLia.ViewModels
{
    public class WorkdaysPendingRequestListViewModel : BaseViewModel
    {        
        #region Services
        private readonly MessagingService messagingService;
        private TimeRecordsBL timeRecordsBL;
        #endregion

        #region Private members

        private List<TimeRecordPendingRequest> workdaysPendingRequests;
        private bool stackNoWorkdaysPendingRequestIsVisible;
        #endregion

        #region Public properties

        /// <summary>
        /// The navigation service is used to navigate between the ContentPage, by default is injected on XAML. 
        /// </summary>
        public INavigation Navigation { get; set; }

        private bool canExecute = true;
        /// <summary>
        /// Indicates if one of the events of the page is being executed.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value, nameof(CanExecute));
                OnAppearingCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
            }
        }

        private bool workdaysPendingRequestListIsVisible = true;
        /// <summary>
        /// Property for manage if the WorkdaysPendingRequestList is visible or not
        /// </summary>
        public bool WorkdaysPendingRequestListIsVisible
        {
            get { return workdaysPendingRequestListIsVisible; }
            set
            {
                SetProperty(ref workdaysPendingRequestListIsVisible, value, nameof(WorkdaysPendingRequestListIsVisible));
            }
        }

        /// <summary>
        /// Property for manage if the StackNoWorkdaysPendingRequest is visible.
        /// </summary>
        public bool StackNoWorkdaysPendingRequestIsVisible
        {
            get { return stackNoWorkdaysPendingRequestIsVisible; }
            set
            {
                SetProperty(ref stackNoWorkdaysPendingRequestIsVisible, value, nameof(StackNoWorkdaysPendingRequestIsVisible));
            }
        }
        
        private ObservableCollection<TimeRecordPendingRequest> workdaysPendingRequestListItemsSource;
        /// <summary>
        /// The items source to the WorkdaysPendingRequestList
        /// </summary>
        public ObservableCollection<TimeRecordPendingRequest> WorkdaysPendingRequestListItemsSource
        {
            get
            {
                return workdaysPendingRequestListItemsSource;
            }

            set
            {
                SetProperty(ref workdaysPendingRequestListItemsSource, value, nameof(WorkdaysPendingRequestListItemsSource));
            }
        }

        #endregion

                #region Commands

        /// <summary>
        /// Command that is executed when the OnAppearing event is called.
        /// </summary>
        public Command OnAppearingCommand { get; }
        /// <summary>
        /// Command that is executed when the OnDisappearing event is called.
        /// </summary>
        public Command OnDisappearingCommand { get; }
        /// <summary>
        /// Command that is executed when the user touch an element on the list to start the editing event.
        /// </summary>
        public Command EditCommand { get; }
        /// <summary>
        /// Command that is executed when the user touch an item of the list and 
        /// SwipeOffset is equals than zero. This event is ejecuted to navigate on the WorkdaysPendingRequestListItem.
        /// </summary>
        public Command TapCommand { get; }

        #endregion

        /// <summary>
        /// Default construcotr of the WorkdaysPendingRequestListViewModel.
        /// </summary>
        /// <param name="_messagingService">Services of the Messaging, this is inject on the IoC.</param>        
        /// <param name="_timeRecordsBL">Services of the TimeRecords business logic layer, this is inject on the IoC.</param>        
        public WorkdaysPendingRequestListViewModel(MessagingService _messagingService = null, TimeRecordsBL _timeRecordsBL = null)
        {
            //Inicialize the default services and values.
            this.messagingService = _messagingService;
            this.timeRecordsBL = _timeRecordsBL;
            
            Title = AppResources.WorkdaysPendingRequestListPage_Title;

            //Inicialize the commands.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            EditCommand = new Command<TimeRecordPendingRequest>(async (request) => await ExecuteEditCommand(request), (request) => CanExecute);
            TapCommand = new Command<TimeRecordPendingRequest>(async (request) => await ExecuteTapCommand(request), (request) => CanExecute);
        }

        #region Commands methodsCommand methods

        /// <summary>
        /// Method to execute on the OnAppearing event, for load all the TimeRecord pending requests.
        /// </summary>
        /// <returns>An async task for the manage the OnAppearing event.</returns>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                this.CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadWorkdaysPendingRequest();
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
                this.CanExecute = true;
            }
        }

        /// <summary>
        /// Method to execute on the EditCommnad event
        /// </summary>
        /// <param name="item">The item that the user touch for edit.</param>
        private async Task ExecuteEditCommand(TimeRecordPendingRequest item)
        {
            try
            {
                this.CanExecute = false;

                WorkdayPendingRequestView workdayPendingRequestView = new WorkdayPendingRequestView(item.id, item.operationType);
                await Navigation.PushAsync(workdayPendingRequestView);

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
                this.CanExecute = true;
            }
        }

        /// <summary>
        /// Method to execute on the TapCommand event.
        /// </summary>
        /// <param name="item">The item that the user touch for open the WorkdaysPendingRequestListItem.</param>
        private async Task ExecuteTapCommand(TimeRecordPendingRequest item)
        {
            try
            {
                this.CanExecute = false;

                //Execute the edit command method because is more efficent.
                await ExecuteEditCommand(item);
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
                this.CanExecute = true;
            }
        }

        /// <summary>
        /// Method to execute on the OnDisappearing event
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
        }

        #endregion

        #region Private methods

       /// <summary>
       /// Method to load all the workdays pending requests.
       /// </summary>
        private async Task LoadWorkdaysPendingRequest()
        {
            try
            {
                // busco las solicitudes de este cliente
                workdaysPendingRequests = await timeRecordsBL.GetPendingRequestsByCustomerAsync();

                if (workdaysPendingRequests == null || workdaysPendingRequests.Count == 0)
                {
                    this.StackNoWorkdaysPendingRequestIsVisible = true;
                    this.WorkdaysPendingRequestListIsVisible = false;
                }
                else
                {
                    this.StackNoWorkdaysPendingRequestIsVisible = false;
                    this.WorkdaysPendingRequestListIsVisible = true;
                                        
                    WorkdaysPendingRequestListItemsSource = new ObservableCollection<TimeRecordPendingRequest>(workdaysPendingRequests);
                    
                    //La primera solicitud si hay intentar hacer que se mueva
                    WorkdaysPendingRequestListItemsSource[0].AnimationOnStart = true;                    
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

        #endregion
    }
}

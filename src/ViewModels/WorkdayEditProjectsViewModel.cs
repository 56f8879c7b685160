/*
 * Backs a page that adds or edits one project time entry inside a workday. On appearing it loads
 * the customers, the projects for the entry's customer and a fixed task list. It then fills the
 * pickers either with defaults, when ProjectItem is null, or from the existing entry. Picking a
 * customer updates the entry's customer id and reloads the projects. Saving joins each date and
 * time picker, runs the validation chain, writes the result back into ProjectItem, sends it
 * through MessagingCenter and pops the page. The caller supplies Navigation, the workday bounds,
 * PausesList, ProjectsList and optionally ProjectItem before the page appears.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkdayEditProjectsViewModel : BaseViewModel
    {
        #region Variables -----------------------
        /// <summary>
        /// Starts true so the commands are enabled before the first load. Each handler sets it to
        /// false and restores it in a finally block.
        /// </summary>
        private bool canExecute = true;
        private readonly MessagingService messagingService;
        private readonly MyCustomersBL customersBL;
        private readonly MyProjectsBL projectsBL;
        /// <summary>
        /// Cached by LoadCustomers; edit mode searches it by id to preselect the customer.
        /// </summary>
        private List<GetAllDTO> customers;
        /// <summary>
        /// Replaced on every LoadProjects; edit mode searches it by id to preselect the project.
        /// </summary>
        private List<GetByMyCustomerDTO> projects;
        #endregion Variables -----------------------

        #region Properties -----------------------
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Null means add mode, in which ExecuteOnAppearingCommand creates a fresh instance. Save
        /// mutates this object and then sends it to subscribers.
        /// </summary>
        public ProjectEditItem ProjectItem { get; set; }
        /// <summary>
        /// The workday bounds set the add-mode defaults, supply the seconds restored on save, and
        /// are the range the entry must fit inside.
        /// </summary>
        public DateTime WorkdayStart { get; set; }
        public DateTime WorkdayEnd { get; set; }
        /// <summary>
        /// Every pause here is checked for overlap on save.
        /// </summary>
        public List<PauseEditItem> PausesList { get; set; }
        /// <summary>
        /// Holds the day's entries, possibly including the one being edited, which IsInWorksList
        /// skips by WorkItemId.
        /// </summary>
        public List<ProjectEditItem> ProjectsList { get; set; }

        /// <summary>
        /// Raising ChangeCanExecute on the three gated commands lets bound controls enable or
        /// disable at once. OnDisappearingCommand is not gated.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
                ChangeCustomerCommand.ChangeCanExecute();
            }
        }

        private string titleActionText;
        public string TitleActionText
        {
            get { return titleActionText; }
            set { SetProperty(ref titleActionText, value); }
        }

        private DateTime pickerStartDateDate;
        public DateTime PickerStartDateDate
        {
            get { return pickerStartDateDate; }
            set { SetProperty(ref pickerStartDateDate, value); }
        }
        private TimeSpan pickerStartTimeTime;
        public TimeSpan PickerStartTimeTime
        {
            get { return pickerStartTimeTime; }
            set { SetProperty(ref pickerStartTimeTime, value); }
        }
        private DateTime pickerEndDateDate;
        public DateTime PickerEndDateDate
        {
            get { return pickerEndDateDate; }
            set { SetProperty(ref pickerEndDateDate, value); }
        }
        private TimeSpan pickerEndTimeTime;
        public TimeSpan PickerEndTimeTime
        {
            get { return pickerEndTimeTime; }
            set { SetProperty(ref pickerEndTimeTime, value); }
        }
        private int pickerCustomerSelectedIndex;
        public int PickerCustomerSelectedIndex
        {
            get { return pickerCustomerSelectedIndex; }
            set { SetProperty(ref pickerCustomerSelectedIndex, value); }
        }
        private GetAllDTO pickerCustomerSelectedItem;
        public GetAllDTO PickerCustomerSelectedItem
        {
            get { return pickerCustomerSelectedItem; }
            // Picking a customer stores its id and reloads projects. A null value, from a cleared
            // picker, only updates the binding.
            set
            {
                SetProperty(ref pickerCustomerSelectedItem, value);
                if (value == null)
                    return;
                ProjectItem.myCustomerId = value.Id;
                // While another handler runs (CanExecute false), the reload is skipped. This is
                // how the edit-mode preselection during appearing avoids a second project load.
                if (ChangeCustomerCommand.CanExecute(null))
                    ChangeCustomerCommand.Execute(null);
            }
        }
        private ObservableCollection<GetAllDTO> pickerCustomerItemsSource;
        public ObservableCollection<GetAllDTO> PickerCustomerItemsSource
        {
            get { return pickerCustomerItemsSource; }
            set { SetProperty(ref pickerCustomerItemsSource, value); }
        }
        private int pickerProjectSelectedIndex;
        public int PickerProjectSelectedIndex
        {
            get { return pickerProjectSelectedIndex; }
            set { SetProperty(ref pickerProjectSelectedIndex, value); }
        }
        private GetByMyCustomerDTO pickerProjectSelectedItem;
        public GetByMyCustomerDTO PickerProjectSelectedItem
        {
            get { return pickerProjectSelectedItem; }
            set { SetProperty(ref pickerProjectSelectedItem, value); }
        }
        private ObservableCollection<GetByMyCustomerDTO> pickerProjectItemsSource;
        public ObservableCollection<GetByMyCustomerDTO> PickerProjectItemsSource
        {
            get { return pickerProjectItemsSource; }
            set { SetProperty(ref pickerProjectItemsSource, value); }
        }
        private int pickerTaskSelectedIndex;
        public int PickerTaskSelectedIndex
        {
            get { return pickerTaskSelectedIndex; }
            // Every index change, including -1 in add mode, runs ChangeTask to show or hide the
            // description entry.
            set
            {
                SetProperty(ref pickerTaskSelectedIndex, value);
                ChangeTask();
            }
        }
        private string pickerTaskSelectedItem;
        public string PickerTaskSelectedItem
        {
            get { return pickerTaskSelectedItem; }
            set { SetProperty(ref pickerTaskSelectedItem, value); }
        }
        private ObservableCollection<string> pickerTaskItemsSource;
        public ObservableCollection<string> PickerTaskItemsSource
        {
            get { return pickerTaskItemsSource; }
            set { SetProperty(ref pickerTaskItemsSource, value); }
        }

        private string entryDescriptionText;
        public string EntryDescriptionText
        {
            get { return entryDescriptionText; }
            set { SetProperty(ref entryDescriptionText, value); }
        }

        /// <summary>
        /// True only while the fourth task (index 3) is selected; see ChangeTask.
        /// </summary>
        private bool stackOtherDescriptionIsVisible;
        public bool StackOtherDescriptionIsVisible
        {
            get { return stackOtherDescriptionIsVisible; }
            set { SetProperty(ref stackOtherDescriptionIsVisible, value); }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }
        public Command ChangeCustomerCommand { get; }
        #endregion Properties -----------------------

        #region Constructors-Destructors -----------------------
        /// <summary>
        /// The dependencies default to null, but the load and error paths call them without null
        /// checks, so real instances are needed for those paths to work.
        /// </summary>
        public WorkdayEditProjectsViewModel(MessagingService _messagingService = null,
                                            MyCustomersBL _customersBL = null,
                                            MyProjectsBL _projectsBL = null)
        {
            this.messagingService = _messagingService;
            this.customersBL = _customersBL;
            this.projectsBL = _projectsBL;

            Title = AppResources.WorkdayEditProjectsPage_Title;

            // Three of the commands share the CanExecute predicate, which blocks re-entry while
            // any of them is busy.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(),
                                             () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveCommand = new Command(async () => await ExecuteSaveCommand(),
                                      () => CanExecute);
            ChangeCustomerCommand = new Command(async () => await ExecuteChangeCustomerCommand(),
                                               () => CanExecute);

            this.StackOtherDescriptionIsVisible = false;
        }
        #endregion Constructors-Destructors -----------------------

        #region Methods  -----------------------
        /// <summary>
        /// Builds the final start and end, validates them, then copies the time, customer, project
        /// and task data into ProjectItem before notifying and navigating back.
        /// </summary>
        private async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                // The loading dialog stays up through validation and the page pop, and is disposed
                // on leaving the block, even when an exception is thrown.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Date plus time-of-day gives minute precision. When that minute equals the
                    // workday's, the workday's exact time is used, so an entry at the workday edge
                    // is not rejected by a few seconds.
                    DateTime workDateStart = this.SetSecondsToSameWorkday(this.PickerStartDateDate + this.PickerStartTimeTime, this.WorkdayStart);
                    DateTime workDateEnd = this.SetSecondsToSameWorkday(this.PickerEndDateDate + this.PickerEndTimeTime, this.WorkdayEnd);

                    // Throws a RentariaException on the first broken rule. In that case nothing
                    // below runs and ProjectItem is left unchanged.
                    this.IsOK(workDateStart, workDateEnd);

                    ProjectItem.startDate = workDateStart;
                    // The "g" format gives the current culture's short date plus short time.
                    ProjectItem.startDateInString = ProjectItem.startDate.ToString("g");
                    ProjectItem.endDate = workDateEnd;
                    ProjectItem.endDateInString = ProjectItem.endDate.ToString("g");

                    // Seconds and milliseconds are removed so the duration counts whole minutes.
                    // For example, 08:00:37 to 09:30:00 becomes 08:00 to 09:30, which is 5400
                    // seconds.
                    DateTime workStart = ProjectItem.startDate;
                    workStart = workStart.AddSeconds(ProjectItem.startDate.Second * (-1));
                    workStart = workStart.AddMilliseconds(workStart.Millisecond * (-1));

                    DateTime workEnd = ProjectItem.endDate;
                    workEnd = workEnd.AddSeconds(ProjectItem.endDate.Second * (-1));
                    workEnd = workEnd.AddMilliseconds(workEnd.Millisecond * (-1));

                    TimeSpan span = workEnd.Subtract(workStart);
                    ProjectItem.Duration = Convert.ToInt64(span.TotalSeconds).ToReadableString();
                    // The span is whole minutes, so the cast loses nothing.
                    ProjectItem.durationInSeconds = (long)span.TotalSeconds;

                    // Customer and project come from the selected items. IsOK checked only the
                    // selected indexes.
                    ProjectItem.myCustomerId = PickerCustomerSelectedItem.Id;
                    ProjectItem.myCustomerName = PickerCustomerSelectedItem.Name;
                    ProjectItem.projectId = PickerProjectSelectedItem.Id;
                    ProjectItem.projectName = PickerProjectSelectedItem.Name;
                    // Maps the task picker index to the enum; with no task selected the value is
                    // null.
                    ProjectItem.taskType = this.GetTask();
                    ProjectItem.taskDescription = EntryDescriptionText;
                    ProjectItem.taskTypeDescriptor = ProjectItem.taskType.ToFriendlyString();
                    ProjectItem.Image = ProjectItem.taskType.GetImageFile();

                    // Subscribers must listen on this exact key; the payload is the updated
                    // ProjectItem.
                    MessagingCenter.Send(this, "WorkdayEdit_UpdateProjects", ProjectItem);

                    await Navigation.PopAsync();
                }
            }
            catch (RentariaException bEx)
            {
                await messagingService.ShowMessageAsync(bEx);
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
        /// Called by the customer setter or the command. It points the entry at the selected
        /// customer and replaces the project list with that customer's projects.
        /// </summary>
        private async Task ExecuteChangeCustomerCommand()
        {
            try
            {
                CanExecute = false;
                ProjectItem.myCustomerId = PickerCustomerSelectedItem.Id;
                await LoadProjects();
            }
            catch (RentariaException bEx)
            {
                await messagingService.ShowMessageAsync(bEx);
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
        /// Loads all three picker lists first, then fills the pickers for add or edit mode. The
        /// order matters, because edit mode looks up items in the lists just loaded.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadCustomers();
                    // Does nothing while ProjectItem is null. In add mode, projects load only once
                    // a customer is picked.
                    await LoadProjects();
                    this.LoadTasks();

                    // Add mode: a new entry is created and the pickers default to the full
                    // workday, with nothing selected.
                    if (ProjectItem == null)
                    {
                        // Nuevo Item
                        ProjectItem = new ProjectEditItem();
                        TitleActionText = AppResources.WorkdayEditProjectsPage_AddAction;

                        PickerStartDateDate = this.WorkdayStart;
                        // Seconds are dropped because the time picker shows hours and minutes. On
                        // save, SetSecondsToSameWorkday restores them when the minute matches.
                        PickerStartTimeTime = new TimeSpan(WorkdayStart.TimeOfDay.Hours, WorkdayStart.TimeOfDay.Minutes, 0);

                        PickerEndDateDate = this.WorkdayEnd;
                        PickerEndTimeTime = new TimeSpan(WorkdayEnd.TimeOfDay.Hours, WorkdayEnd.TimeOfDay.Minutes, 0);

                        // IsOK treats -1 as "nothing chosen" for customer and project. Setting the
                        // task index to -1 also runs ChangeTask, which clears and hides the
                        // description.
                        PickerCustomerSelectedIndex = -1;
                        PickerProjectSelectedIndex = -1;
                        PickerTaskSelectedIndex = -1;
                        this.EntryDescriptionText = "";
                    }
                    else
                    {
                        // Editar Item
                        TitleActionText = AppResources.WorkdayEditProjectsPage_EditAction;

                        // Edit mode: TimeOfDay keeps any seconds the stored entry has.
                        PickerStartDateDate = ProjectItem.startDate;
                        PickerStartTimeTime = ProjectItem.startDate.TimeOfDay;

                        PickerEndDateDate = ProjectItem.endDate;
                        PickerEndTimeTime = ProjectItem.endDate.TimeOfDay;
                        // The setter fires here, but CanExecute is false during appearing, so
                        // ChangeCustomerCommand does not run. Projects were already loaded for
                        // this customer id.
                        PickerCustomerSelectedItem = customers.FirstOrDefault(f => f.Id == ProjectItem.myCustomerId) ?? null;
                        PickerProjectSelectedItem = projects.FirstOrDefault(f => f.Id == ProjectItem.projectId) ?? null;
                        // Selects the task by its display text, which matches the strings
                        // LoadTasks added.
                        PickerTaskSelectedItem = ProjectItem.taskType.ToFriendlyString();
                        EntryDescriptionText = ProjectItem.taskDescription;
                    }
                }
            }
            catch (RentariaException bEx)
            {
                await messagingService.ShowMessageAsync(bEx);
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
        /// Fetches all customers into the cache and a fresh picker collection. Exceptions propagate
        /// to the calling command's handlers.
        /// </summary>
        private async Task LoadCustomers()
        {
            try
            {
                // Cargamos los clientes
                customers = await customersBL.GetAllAsync();
                this.PickerCustomerItemsSource = new ObservableCollection<GetAllDTO>(customers);
            }
            catch (RentariaException bEx)
            {
                throw bEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Projects are fetched for ProjectItem.myCustomerId, so that id must be set first. With no
        /// entry, the previous list is kept.
        /// </summary>
        private async Task LoadProjects()
        {
            try
            {
                if (ProjectItem != null)
                {
                    // Cargamos los proyectos
                    projects = await projectsBL.GetByMyCustomerAsync(ProjectItem.myCustomerId);
                    this.PickerProjectItemsSource = new ObservableCollection<GetByMyCustomerDTO>(projects);
                }
            }
            catch (RentariaException bEx)
            {
                throw bEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The insertion order fixes the picker indexes that GetTask and ChangeTask rely on: 0
        /// Management, 1 Meeting, 2 Travel, 3 Other. Reordering these lines requires changing both
        /// methods.
        /// </summary>
        private void LoadTasks()
        {
            try
            {
                // Cargamos las tareas
                this.PickerTaskItemsSource = new ObservableCollection<string>();
                this.PickerTaskItemsSource.Add(ETaskTypeTypeExtension.ToFriendlyString(ETaskType.Management));
                this.PickerTaskItemsSource.Add(ETaskTypeTypeExtension.ToFriendlyString(ETaskType.Meeting));
                this.PickerTaskItemsSource.Add(ETaskTypeTypeExtension.ToFriendlyString(ETaskType.Travel));
                this.PickerTaskItemsSource.Add(ETaskTypeTypeExtension.ToFriendlyString(ETaskType.Other));
            }
            catch (RentariaException bEx)
            {
                throw bEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Async void because it is called from a property setter. It restores the previous
        /// CanExecute instead of forcing true, so a call made during appearing does not re-enable
        /// the commands mid-load.
        /// </summary>
        private async void ChangeTask()
        {
            bool previousCanExecute = CanExecute;
            try
            {
                CanExecute = false;

                // Index 3 is Other in LoadTasks' order and shows the free-text entry. Any other
                // index, including -1, clears the text and hides it.
                if (this.PickerTaskSelectedIndex == 3)
                {
                    this.StackOtherDescriptionIsVisible = true;
                }
                else
                {
                    this.EntryDescriptionText = "";
                    this.StackOtherDescriptionIsVisible = false;
                }
            }
            catch (RentariaException bEx)
            {
                await messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = previousCanExecute;
            }
        }

        /// <summary>
        /// Compares both values to the minute. For example, an interval of 08:00 against a workday
        /// of 08:00:37 gives equal strings, so 08:00:37 is returned. An interval of 08:01 is
        /// returned unchanged.
        /// </summary>
        private DateTime SetSecondsToSameWorkday(DateTime IntervalDate, DateTime Workday)
        {
            try
            {
                string stringIntervalDate = IntervalDate.ToString("yyyyMMddHHmm");
                string stringWorkday = Workday.ToString("yyyyMMddHHmm");

                if (stringIntervalDate == stringWorkday)
                {
                    return Workday;
                }

                return IntervalDate;
            }
            catch (RentariaException bEx)
            {
                throw bEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks, in order: customer chosen, project chosen, start before end, no overlap with
        /// other entries, no overlap with pauses, inside the workday. The first failure throws a
        /// warning-type RentariaException.
        /// </summary>
        private void IsOK(DateTime workDateStart, DateTime workDateEnd)
        {
            try
            {
                // Sea correcto
                if (PickerCustomerSelectedIndex == -1)
                {
                    throw new RentariaException(AppResources.WorkdayEditProjectsPage_ErrorNoCustomer, EMessageType.Warning);
                }
                if (PickerProjectSelectedIndex == -1)
                {
                    throw new RentariaException(AppResources.WorkdayEditProjectsPage_ErrorNoProject, EMessageType.Warning);
                }
                // Equal times fail too, so a zero-length entry is rejected.
                if (workDateStart >= workDateEnd)
                {
                    throw new RentariaException(AppResources.WorkdayEditProjectsPage_ErrorStartEndDate, EMessageType.Warning);
                }

                // Que no se solape con otro trabajo de la lista
                if (this.IsInWorksList(workDateStart, workDateEnd))
                    throw new RentariaException(AppResources.WorkdayEditProjectsPage_ErrorDateInInterval, EMessageType.Warning);

                // Que no esté dentro de la lista de pausas
                if (this.IsInPausesList(workDateStart, workDateEnd))
                    throw new RentariaException(AppResources.WorkdayEditPausesPage_ProjectInPausesInterval, EMessageType.Warning);

                // Que esté dentro de la jornada
                if (!IsInWorkday(workDateStart, workDateEnd))
                    throw new RentariaException(AppResources.WorkdayEditProjectsPage_ErrorDateOutWorkday, EMessageType.Warning);
            }
            catch (RentariaException bEx)
            {
                throw bEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when the range overlaps any other entry. The entry being edited is excluded
        /// by WorkItemId so it does not clash with its own stored times.
        /// </summary>
        private bool IsInWorksList(DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                // Comprobamos que no se pisa otro trabajo

                // Fecha/Hora inicio sin milisegundos
                DateTime workStart = dateStart.AddMilliseconds(dateStart.Millisecond * (-1));

                // Fecha/Hora fin sin milisegundos
                DateTime workEnd = dateEnd.AddMilliseconds(dateEnd.Millisecond * (-1));

                // Any exception here, for example a null ProjectsList, ends in the catch, which
                // reports overlap and so blocks the save.
                var auxList = ProjectsList.Where(w => w.WorkItemId != this.ProjectItem.WorkItemId).ToList();
                foreach (ProjectEditItem _projectsList in auxList)
                {
                    // Fecha/Hora inicio de lista sin milisegundos
                    DateTime _dateStart = _projectsList.startDate;
                    _dateStart = _dateStart.AddMilliseconds(_projectsList.startDate.Millisecond * (-1));

                    // Fecha/Hora fin de lista sin milisegundos
                    DateTime _dateEnd = _projectsList.endDate;
                    _dateEnd = _dateEnd.AddMilliseconds(_projectsList.endDate.Millisecond * (-1));

                    // Pisa el inicio
                    if (workStart > _dateStart && workStart < _dateEnd)
                        return true;

                    // Pisa el fin
                    if (workEnd > _dateStart && workEnd < _dateEnd)
                        return true;

                    // La cruza por completo
                    if (workStart <= _dateStart && workEnd >= _dateEnd)
                        return true;
                }

                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Same three overlap tests as IsInWorksList, applied to every pause. Touching a pause's
        /// start or end is allowed.
        /// </summary>
        private bool IsInPausesList(DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                // Comprobamos que no se pisa un descanso

                // Fecha/Hora inicio sin milisegundos
                DateTime workStart = dateStart.AddMilliseconds(dateStart.Millisecond * (-1));

                // Fecha/Hora fin sin milisegundos
                DateTime workEnd = dateEnd.AddMilliseconds(dateEnd.Millisecond * (-1));

                var auxList = ProjectsList.Where(w => w.WorkItemId != this.ProjectItem.WorkItemId).ToList();

                foreach (PauseEditItem _pausesList in PausesList)
                {
                    // Fecha/Hora inicio de pausa sin milisegundos
                    DateTime _dateStart = _pausesList.DateStart;
                    _dateStart = _dateStart.AddMilliseconds(_pausesList.DateStart.Millisecond * (-1));

                    // Fecha/Hora fin de pausa sin milisegundos
                    DateTime _dateEnd = _pausesList.DateEnd;
                    _dateEnd = _dateEnd.AddMilliseconds(_pausesList.DateEnd.Millisecond * (-1));

                    // Pisa el inicio
                    if (workStart > _dateStart && workStart < _dateEnd)
                        return true;

                    // Pisa el fin
                    if (workEnd > _dateStart && workEnd < _dateEnd)
                        return true;

                    // La cruza por completo
                    if (workStart <= _dateStart && workEnd >= _dateEnd)
                        return true;
                }

                return false;
            }
            catch (Exception)
            {
                // En caso de error no dejamos guardar
                return true;
            }
        }

        /// <summary>
        /// Accepts the entry only when DateTimeRange classifies it as contained in the workday,
        /// sharing its start or end, or equal to it.
        /// </summary>
        private bool IsInWorkday(DateTime workStart, DateTime workEnd)
        {
            try
            {
                DateTimeRange rangeJornada = new DateTimeRange(WorkdayStart, WorkdayEnd);
                DateTimeRange rangeWorkday = new DateTimeRange(workStart, workEnd);

                var typeIntersec = rangeJornada.GetIntersectionType(rangeWorkday);

                if (typeIntersec == IntersectionType.ContainedInRange ||
                    typeIntersec == IntersectionType.ContainedInRangeAndSameStart ||
                    typeIntersec == IntersectionType.ContainedInRangeAndSameEnd ||
                    typeIntersec == IntersectionType.RangesEqauled)
                    return true;

                return false;
            }
            catch (Exception)
            {
                // If the range check throws, the entry is treated as inside the workday.
                return true;
            }
        }

        /// <summary>
        /// Reverses LoadTasks' ordering; -1 or any unknown index yields null.
        /// </summary>
        public ETaskType? GetTask()
        {
            switch (PickerTaskSelectedIndex)
            {
                case 0:
                    return ETaskType.Management;
                case 1:
                    return ETaskType.Meeting;
                case 2:
                    return ETaskType.Travel;
                case 3:
                    return ETaskType.Other;
                default:
                    return null;
            }
        }

        #endregion Methods  -----------------------
    }
}

/*
 * Shows one user's time records either as a timeline grid or as a table, and opens a record's
 * detail page when one is picked. On appearing it chooses a data source (a workday when WorkdayId
 * is set, otherwise the FilterStartDate to FilterEndDate interval) and loads the timeline. It also
 * loads the user's photo and name in the background. The two toggle commands reload data in the
 * matching shape and swap the button colours. The appearing, edit, tap and selection handlers
 * clear CanExecute while they run and restore it in finally. Helper errors are rethrown up to
 * those handlers, which show a RentariaException as a message and anything else as a warning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Interfaces;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Styles;
using RalleLia.Views;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
  public class TimeRecordListDetailViewModel : BaseViewModel
  {
    /// <summary>
    /// Chooses the loader that ReloadTableData uses. DateInterval queries by UserId and the filter
    /// dates, and Workday queries by WorkdayId alone.
    /// </summary>
    enum EDataSource
    {
      DateInterval = 0,
      Workday
    }

    MessagingService messagingService;
    UsersBL usersBL;
    TimeRecordsBL timeRecordsBL;
    AssistedTimeRecordsBL assistedTimeRecordsBL;
    /// <summary>
    /// Starts as DateInterval. It is switched to Workday only by the appearing command and is never
    /// switched back.
    /// </summary>
    EDataSource dataSource;
    /// <summary>
    /// Records which view the tap commands last showed; only those commands and the constructor
    /// assign it.
    /// </summary>
    EVisualizationType visualizationType;

    /// <summary>
    /// Supplied by the view to receive the Grid built by TimeRecordTimeLineViewer. UpdateUITimeLine
    /// calls it directly, so it must be assigned before any timeline load.
    /// </summary>
    public Action<Grid> PopulateTimeLine { get; set; }
    //Input Parameters
    public long UserId { get; set; }
    /// <summary>
    /// Null means date-interval mode. The appearing command replaces null with 0, and that 0 is
    /// what the edit command later passes to WorkdayEditView.
    /// </summary>
    public long? WorkdayId { get; set; }

    public DateTime FilterStartDate { get; set; }
    public DateTime FilterEndDate { get; set; }
    public INavigation Navigation { get; set; }

    #region Bind Attibutes

    bool canExecute;
    /// <summary>
    /// Only EditCommand is told to re-query here. The other commands read CanExecute in their
    /// predicates but get no ChangeCanExecute call from this setter.
    /// </summary>
    public bool CanExecute
    {
      get => canExecute;
      set
      {
        SetProperty(ref canExecute, value);
        EditCommand.ChangeCanExecute();
      }
    }

    ImageSource photoViewSource;
    public ImageSource PhotoViewSource
    {
      get => photoViewSource;
      set => SetProperty(ref photoViewSource, value);
    }

    string labelNameText;
    public string LabelNameText
    {
      get => labelNameText;
      set => SetProperty(ref labelNameText, value);
    }

    /// <summary>
    /// ScrollTimeLineIsVisible and StackListIsVisible are always set as an opposite pair by
    /// UpdateUITimeLine and UpdateListUI, so only one of the two views shows at a time.
    /// </summary>
    bool scrollTimeLineIsVisible;
    public bool ScrollTimeLineIsVisible
    {
      get => scrollTimeLineIsVisible;
      set => SetProperty(ref scrollTimeLineIsVisible, value);
    }

    bool stackListIsVisible;
    public bool StackListIsVisible
    {
      get => stackListIsVisible;
      set => SetProperty(ref stackListIsVisible, value);
    }

    /// <summary>
    /// The pressed colour marks the active mode: the timeline button starts pressed and the grid
    /// button unpressed.
    /// </summary>
    Color btnGridBackgroundColor;
    public Color BtnGridBackgroundColor
    {
      get => btnGridBackgroundColor;
      set => SetProperty(ref btnGridBackgroundColor, value);
    }

    Color btnTimeLineBackgroundColor;
    public Color BtnTimeLineBackgroundColor
    {
      get => btnTimeLineBackgroundColor;
      set => SetProperty(ref btnTimeLineBackgroundColor, value);
    }

    #endregion

    #region List

    ObservableCollection<TimeRecordExtended> timeRecordList;
    public ObservableCollection<TimeRecordExtended> TimeRecordList
    {
      get => timeRecordList;
      set => SetProperty(ref timeRecordList, value);
    }

    TimeRecordExtended selectedTimeRecord;
    public TimeRecordExtended SelectedTimeRecord
    {
      get => selectedTimeRecord;
      // Starts TimeRecordChange and returns without waiting for it. A null selection only toggles
      // CanExecute.
      set
      {
        SetProperty(ref selectedTimeRecord, value);
        TimeRecordChange();
      }
    }

    #endregion

    #region Commands

    public Command OnAppearingCommand { get; }
    public Command OnDisappearingCommand { get; }
    public Command EditCommand { get; }
    public Command TimeLineTapCommand { get; }
    public Command TableTapCommand { get; }

    #endregion

    /// <summary>
    /// Every dependency defaults to null but is used without checks, so each must be supplied for
    /// the features that call it. The initial state is timeline mode over the date interval.
    /// </summary>
    public TimeRecordListDetailViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, TimeRecordsBL _timeRecordsBL = null, AssistedTimeRecordsBL _assistedTimeRecordsBL = null)
    {
      // Assigned through the field because the CanExecute setter calls
      // EditCommand.ChangeCanExecute, and EditCommand is still null at this point.
      canExecute = true;

      messagingService = _messagingService;
      usersBL = _usersBL;
      timeRecordsBL = _timeRecordsBL;
      
      Title = AppResources.TimeRecordList_Title;

      OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
      OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
      EditCommand = new Command(async () => await ExecuteEditCommand(), () => { return CanExecute; });
      TimeLineTapCommand = new Command(async () =>  await ExecuteTimeLineTapCommand(), () => { return CanExecute; });
      TableTapCommand = new Command(async () => await ExecuteTableTapCommand(), () => { return CanExecute; });

      dataSource = EDataSource.DateInterval;
      BtnGridBackgroundColor = RentariaColors.ButtonUnPressed;
      BtnTimeLineBackgroundColor = RentariaColors.ButtonPressed;
      visualizationType = EVisualizationType.TimeLine;
      assistedTimeRecordsBL = _assistedTimeRecordsBL;
    }

    private async Task ExecuteOnAppearingCommand()
    {
      try
      {
        CanExecute = false;

        // A supplied workday switches to Workday mode. Otherwise WorkdayId becomes 0, so the later
        // WorkdayId.Value reads do not hit a null.
        if (WorkdayId != null)
          dataSource = EDataSource.Workday;
        else
          WorkdayId = 0;

        using (UserDialogs.Instance.Loading(AppResources.Loading))
        {
          // Even in Workday mode the first timeline is loaded by user and date range.
          await LoadTimeRecordsInTimeLineAsync();

          //Background async functions
          Task.Run(async () =>
          {
            await LoadUserDataAsync();
          });
        }
      }
      catch (RentariaException exb)
      {
        await messagingService.ShowMessageAsync(exb);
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
    /// Redireciona o usuário com suas rendas de trabalho selecionadas caso ele não possua assistência. (Todas as rendas desatendidas.)
    /// Redireciona o usuário ao primeiro dia de renda desatendido para que crie o atendimento caso ele possua assistência.
    /// </summary>
    private async Task ExecuteEditCommand()
    {
      try
      {
        CanExecute = false;

        // The && short-circuits, so the pending-assistance query runs only when the viewed user is
        // the logged-in user.
        if(UserId == SessionData.LoggedUser.Id && await HasPendingAssistanceTimeRecordsAsync())
          await ShowPendingAssitanceTimeRecordsScreenAsync();
        else
          await Navigation.PushAsync(new WorkdayEditView(UserId, WorkdayId.Value));
      }
      catch (RentariaException exb)
      {
        await messagingService.ShowMessageAsync(exb);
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

    private async Task ExecuteTimeLineTapCommand()
    {
      try
      {
        CanExecute = false;

        using (UserDialogs.Instance.Loading(AppResources.Loading))
        {
          // The button colours and visualizationType change only after a successful load. If the
          // load throws, the buttons keep their previous state.
          await LoadTimeRecordsInTimeLineAsync();

          BtnGridBackgroundColor = RentariaColors.ButtonUnPressed;
          BtnTimeLineBackgroundColor = RentariaColors.ButtonPressed;
          visualizationType = EVisualizationType.TimeLine;
        }
      }
      catch (RentariaException exb)
      {
        await messagingService.ShowMessageAsync(exb);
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

    private async Task ExecuteTableTapCommand()
    {
      try
      {
        CanExecute = false;

        using (UserDialogs.Instance.Loading(AppResources.Loading))
        {
          // Same ordering as the timeline tap: the mode switches only after ReloadTableData
          // completes.
          await ReloadTableData();

          BtnGridBackgroundColor = RentariaColors.ButtonPressed;
          BtnTimeLineBackgroundColor = RentariaColors.ButtonUnPressed;
          visualizationType = EVisualizationType.Table;
        }
      }
      catch (RentariaException exb)
      {
        await messagingService.ShowMessageAsync(exb);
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

    private async Task TimeRecordChange()
    {
      try
      {
        CanExecute = false;

        // Returning inside try still runs finally, so CanExecute is restored even for a null
        // selection.
        if (SelectedTimeRecord == null)
          return;
        
        await Navigation.PushAsync(new TimeRecordDetailView(SelectedTimeRecord));
      }
      catch (RentariaException exb)
      {
        await messagingService.ShowMessageAsync(exb);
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

    private async Task ReloadTableData()
    {
      try
      {

        // Dispatches on dataSource. With DateInterval, for example, the table uses UserId with
        // FilterStartDate and FilterEndDate.
        if (dataSource == EDataSource.DateInterval)
          await LoadTimeRecordsInListAsync();
        else if (dataSource == EDataSource.Workday)
            await LoadTimeRecordsInListByWorkDayAsync();
      }
      catch (RentariaException exb)
      {
        throw exb;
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
        UpdateListUI(await timeRecordsBL.GetTimeRecordByUserAsync(UserId, FilterStartDate, FilterEndDate));
      }
      catch (RentariaException exb)
      {
        throw exb;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    private async Task LoadTimeRecordsInListByWorkDayAsync()
    {
      try
      {
        // Workday mode ignores UserId and the filter dates.
        var timeRecords = await timeRecordsBL.GetByWorkDayAsync(WorkdayId.Value);

        UpdateListUI(timeRecords);
      }
      catch (RentariaException exb)
      {
        throw exb;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    private async Task LoadTimeRecordsInTimeLineAsync()
    {
      try
      {
        // Always queries by user and date range, whatever the value of dataSource.
        var content = await timeRecordsBL.GetInTimeLineAsync(UserId, FilterStartDate, FilterEndDate);

        UpdateUITimeLine(content);
      }
      catch (RentariaException exb)
      {
        throw exb;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// A null timeline leaves the current view unchanged. Otherwise the built grid is handed to
    /// PopulateTimeLine and the timeline scroll is shown instead of the list.
    /// </summary>
    private void UpdateUITimeLine(TimeRecordTimeLine timeLine)
    {
      try
      {
        if (timeLine != null)
        {
          var timeLineViewer = new TimeRecordTimeLineViewer(timeLine);

          if (timeLineViewer != null)
          {
            PopulateTimeLine(timeLineViewer.Get());
            ScrollTimeLineIsVisible = true;
            StackListIsVisible = false;
          }

          // Each load creates a new viewer, so each click handler belongs to that viewer alone. A
          // click fetches the record by its id before navigating.
          timeLineViewer.ActionClicked += async (sender, e) =>
          {
            await GoToTimeRecordDetailAsync(e.TimeRecordId);
          };
        }
      }
      catch (RentariaException exb)
      {
        throw exb;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    private void UpdateListUI(List<TimeRecordExtended> list)
    {
      try
      {
        // Replaces the whole collection instead of editing it, so the binding sees a single
        // TimeRecordList change.
        TimeRecordList = new ObservableCollection<TimeRecordExtended>(list);

        ScrollTimeLineIsVisible = false;
        StackListIsVisible = true;
      }
      catch (RentariaException exb)
      {
        throw exb;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Reached from the timeline's click event, so it reports errors itself instead of rethrowing.
    /// It reloads the record by id, and a null result means no navigation.
    /// </summary>
    private async Task GoToTimeRecordDetailAsync(long id)
    {
      try
      {
        CanExecute = false;

        var timeRecord = await timeRecordsBL.GetByTimeRecordId(id);

         if (timeRecord != null)
          await Navigation.PushAsync(new TimeRecordDetailView(timeRecord));
      }
      catch (RentariaException exb)
      {
        await messagingService.ShowMessageAsync(exb);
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

    private async Task LoadUserDataAsync()
    {
      try
      {
        // If Replicated or PhotoInfo is null, the resulting exception goes to the warning branch
        // below.
        var user = await usersBL.GetByIdAsync(UserId);

        if (user != null)
        {
          PhotoViewSource = user.Replicated.PhotoInfo.UrlLowResPhoto;
          LabelNameText = user.Name;
        }

      }
      catch (RentariaException exb)
      {
        await messagingService.ShowMessageAsync(exb);
      }
      catch (Exception ex)
      {
        await messagingService.ShowWarningAsync(ex);
      }
    }

    /// <summary>
    /// The count is fetched only when the logged-in user has time-record assistance. Otherwise it
    /// stays 0 and the method returns false. A count of 3, for example, returns true.
    /// </summary>
    private async Task<bool> HasPendingAssistanceTimeRecordsAsync()
    {
      try
      {
        var totalAtendimentos = 0;

        if (SessionData.LoggedUser.HasTimeRecordAssistance)
          totalAtendimentos = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedAsync();

        return totalAtendimentos > 0;
      }
      catch (RentariaException exb)
      {
        throw exb;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    private async Task ShowPendingAssitanceTimeRecordsScreenAsync()
    {
      try
      {
        // Fetches the generated records of the first pending workday and builds the confirmation
        // page for the logged-in user.
        AssistedTimeRecordConfirmationView assistedTimeRecordConfirmationView = new AssistedTimeRecordConfirmationView(await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedFirstWorkdayAsync(), SessionData.LoggedUser.Id, false, true);

        // Unsubscribing first stops repeated edits from registering the handler twice. The handler
        // also unsubscribes itself, so each subscription fires at most once.
        MessagingCenter.Unsubscribe<TimeRecordListDetailViewModel>(this, "TimeRecordListDetail_AssistedTimeRecordsReturnSelected");
        MessagingCenter.Subscribe<TimeRecordListDetailViewModel>(this, "TimeRecordListDetail_AssistedTimeRecordsReturnSelected", async obj =>
        {
          MessagingCenter.Unsubscribe<TimeRecordListDetailViewModel>(this, "TimeRecordListDetail_AssistedTimeRecordsReturnSelected");
          await AssistedTimeRecordsReturnSelected();
        });

        // The subscription is made before the modal is pushed, so a message sent while the modal
        // is open is not missed.
        await Navigation.PushModalAsync(assistedTimeRecordConfirmationView);
      }
      catch (RentariaException exb)
      {
        throw exb;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Closes the confirmation modal when the return message arrives.
    /// </summary>
    private async Task AssistedTimeRecordsReturnSelected()
    {
      try
      {
        await Navigation.PopModalAsync();
      }
      catch (RentariaException exb)
      {
        throw exb;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
  }
}

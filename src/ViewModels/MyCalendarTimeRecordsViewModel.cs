/*
 * Holds the command handlers and loaders of a view model that shows one summary card per user for
 * a chosen period: day, week, month, year or a custom range. Each date command turns the picked
 * value into an inclusive range in selectedDateStart and selectedDateEnd, then calls
 * Change_Filter, which hands off to RefreshData. LoadData rebuilds Items from the users and
 * re-expands the cards that were open before. MoreInfo picks a per-period loader from TypeFilter
 * to fill one card. Tapping a summary row moves down one level, from year to month, month to week,
 * and week or detailed custom to day. A tapped record on the day level opens its detail page.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Models;
using RalleLia.MessageService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

using Acr.UserDialogs;
using RalleLia.Views;

namespace RalleLia.ViewModels
{
    public partial class MyCalendarTimeRecordsViewModel : BaseViewModel
    {
        #region Commands

        /// <summary>
        /// Applies the date picked in the picker. It derives the inclusive range for the current
        /// TypeFilter and then reloads through Change_Filter. The custom case leaves the range
        /// alone, because ExecuteAcceptSelectCommand sets it.
        /// </summary>
        async Task ExecuteAcceptSelectingDateCommand()
        {
            try
            {
                // CanExecute stays false while the command runs, and the finally block puts it
                // back even after an exception.
                CanExecute = false;

                // Disposing the loading dialog at the end of the using block closes it before the
                // catch blocks show any message.
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    SelectingDateVisible = false;

                    switch (TypeFilter)
                    {
                        case TypeFilterEnum.day:
                            // The day range covers the picked day from 00:00:00 to 23:59:59, so
                            // records at any time that day fall inside it.
                            selectedDate = SelectingDate;
                            selectedDateStart = new DateTime(SelectingDate.Year, selectingDate.Month, selectingDate.Day, 0, 0, 0);
                            selectedDateEnd = new DateTime(SelectingDate.Year, selectingDate.Month, selectingDate.Day, 23, 59, 59);
                            break;

                        case TypeFilterEnum.week:
                            selectedDate = SelectingDate;    
                            // The range starts on the day DateUtils.StartOfWeek returns for Monday
                            // and ends six days later at 23:59:59, giving seven whole days.
                            selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                            selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                            break;

                        case TypeFilterEnum.month:
                            selectedDate = SelectingDate;
                            // The month range runs from day 1 to DaysInMonth. For February in a
                            // leap year it ends on the 29th at 23:59:59.
                            selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, System.DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                            break;
                        
                        case TypeFilterEnum.year:
                            // The year case reads the year from yearsToSelect at index
                            // SelectedYear, not from SelectingDate. An index outside the list
                            // makes ElementAt throw, and the generic catch shows that as a
                            // warning.
                            selectedDate = new DateTime(yearsToSelect.ElementAt(SelectedYear), 1, 1, 0, 0, 0);
                            selectedDateStart = new DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                            break;

                        case TypeFilterEnum.custom:
                            break;
                    }

                    // The reload runs inside the using block, so the loading dialog stays up until
                    // the new data is in.
                    await Change_Filter(TypeFilter);
                }
            }
            catch (RentariaException cex)
            {
                // RentariaException goes to ShowMessageAsync, and any other exception goes to
                // ShowWarningAsync. Every command in this file follows the same pattern.
                await messagingService.ShowMessageAsync(cex);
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
        /// Closes the picker without touching the range or the filter, so the data already shown
        /// stays in place.
        /// </summary>
        async Task ExecuteCancelSelectingDateCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    SelectingDateVisible = false;
                    
                }
            }
            catch (RentariaException cex)
            {
                await messagingService.ShowMessageAsync(cex);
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
        /// Accepts the custom range. With CustomDetail on, a span longer than 365 whole days is
        /// rejected. Times are dropped through .Date, so a span of exactly 365 days passes and one
        /// of 366 days shows the info text and returns. The custom panel is already hidden by then.
        /// </summary>
        async Task ExecuteAcceptSelectCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    SelectCustom = false;
                    if ((ToDate.Date - FromDate.Date).Days > 365 && CustomDetail)
                    {
                        await messagingService.ShowInfoAsync("Sólo se puede solicitar un año. Para más de un año, seleccionar sin detalle");
                        return;
                    }

                    // fromDatePrev and toDatePrev keep the range that was last accepted.
                    selectedDate = fromDatePrev = FromDate;
                    toDatePrev = ToDate;
                    // The start is clamped to midnight of FromDate and the end to 23:59:59 of
                    // ToDate, so both end days are whole.
                    selectedDateStart = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, 0, 0, 0);
                    selectedDateEnd = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);

                    // The label is built only after the range fields are set.
                    FilterDateTXT = GetWeekIntervalTXT();

                    // The filter is passed as custom directly rather than read from TypeFilter.
                    await Change_Filter(TypeFilterEnum.custom);
                }
            }
            catch (RentariaException cex)
            {
                await messagingService.ShowMessageAsync(cex);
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
        /// Cancelling the custom panel while the custom filter is active switches back to the
        /// filter saved in typefilterBackup. Under any other filter it only hides the panel.
        /// </summary>
        async Task ExecuteCancelSelectCommand()
        {
            try
            {
                CanExecute = false;

                if (TypeFilter == TypeFilterEnum.custom)
                {
                    await ExecuteSelectFilterCommand(typefilterBackup);
                }

                SelectCustom = false;
            }
            catch (RentariaException cex)
            {
                await messagingService.ShowMessageAsync(cex);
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
        /// Opens the detail page for a tapped record. A null record returns at once, and the
        /// finally block still re-enables commands. If the lookup returns null, nothing is pushed.
        /// </summary>
        async Task ExecuteSelectedTimeRecordCommand(TimeRecordsDTO timeRecord)
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    if (timeRecord == null)
                        return;

                    TimeRecordExtended tmr = await timeRecordsBL.GetByTimeRecordId(timeRecord.TimeRecordId);

                    if (tmr != null)
                    {
                        TimeRecordDetailView timeRecordDetailView = new TimeRecordDetailView(tmr);

                        await Navigation.PushAsync(timeRecordDetailView);
                    }
                }

            }
            catch (RentariaException cex)
            {
                await messagingService.ShowMessageAsync(cex);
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
        #endregion

        #region Public Methods
        /// <summary>
        /// Only forwards to RefreshData with the given filter.
        /// </summary>
        async Task Change_Filter(TypeFilterEnum typefilter)
        {
            await RefreshData(typefilter);
        }
        #endregion

        #region Private Methods
        
        /// <summary>
        /// Rebuilds Items as fresh, collapsed cards while keeping the expanded state from before.
        /// It shows no dialog and leaves CanExecute alone, and its exceptions are rethrown to the
        /// caller.
        /// </summary>
        async Task LoadData()
        {
            try
            {
                {
                    // Users are loaded only while the field is null, and later calls reuse them.
                    if (users == null)
                    {
                        await LoadUsers();
                    }

                    // A snapshot of the previous cards records which users were expanded before
                    // the rebuild.
                    List<ItemsDTO> itemsCopy = new List<ItemsDTO>();
                    if (Items != null)
                    {
                        itemsCopy = Items.ToList();
                    }

                    Items = new ObservableCollection<ItemsDTO>();
                    foreach (User user in users)
                    {
                        // Each card starts collapsed with no records or schedule. The photo URL is
                        // read through user.Replicated.PhotoInfo.
                        Items.Add( new ItemsDTO(){ UserPhoto = user.Replicated.PhotoInfo.UrlHiResPhoto, UserId = user.Id, UserName = user.Name, IsVisible = false, TimeRecords=null, Schedule=null });
                    }


                    //Send request if it is necessary
                    if ( (itemsCopy.Count == 0) )
                    {
                        // On the first load the snapshot becomes the new, all-collapsed cards, so
                        // the loop below does nothing and the fallback expands the first card.
                        itemsCopy = Items.ToList();
                    }


                    if (Items.Count > 0)
                    {
                        // Each previously expanded user who is still in the list is reloaded for
                        // the current range. MoreInfo toggles IsVisible on a copy of the fresh
                        // card, so the card comes back expanded.
                        foreach (ItemsDTO item in itemsCopy)
                        {
                            ItemsDTO itemPrev = Items.FirstOrDefault(f => f.UserId == item.UserId);

                            if (itemPrev != null)
                            {
                                if (item.IsVisible)
                                {
                                    var itemUpdated = await MoreInfo(itemPrev);
                                    // Items is given a new collection holding the swapped card
                                    // rather than being changed in place. The same swap appears in
                                    // ExecuteMoreInfoCommand.
                                    ObservableCollection<ItemsDTO> Source = new ObservableCollection<ItemsDTO>(Items);
                                    var oldItem = Source.FirstOrDefault(f => f.UserId == itemUpdated.UserId);
                                    Source[Source.IndexOf(oldItem)] = itemUpdated;
                                    Items = Source;
                                }
                            }
                        }

                        //Display one visible at least
                        if (itemsCopy.Where(w => w.IsVisible == true).Count() == 0)
                        {
                            // Items[0] is safe here because of the Items.Count > 0 check above. It
                            // expands the first user when no card was open before.
                            var itemUpdated = await MoreInfo(Items[0]);
                            ObservableCollection<ItemsDTO> Source = new ObservableCollection<ItemsDTO>(Items);
                            var oldItem = Source.FirstOrDefault(f => f.UserId == itemUpdated.UserId);
                            Source[Source.IndexOf(oldItem)] = itemUpdated;
                            Items = Source;
                        }

                        
                    }
                }
            }
            catch (RentariaException cex)
            {
                // Rethrows so the calling command can report the error.
                throw cex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Toggles one user's card between expanded and collapsed under the loading dialog.
        /// </summary>
        async Task ExecuteMoreInfoCommand(ItemsDTO item)
        {
            try
            {
                CanExecute = false;
                
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {

                    // A null from MoreInfo, which happens for an unmatched filter, makes the
                    // UserId read below throw. That exception is then shown as a warning.
                    var itemUpdated = await MoreInfo(item);




                    ObservableCollection<ItemsDTO> Source = new ObservableCollection<ItemsDTO>(Items);
                    var oldItem = Source.FirstOrDefault(f => f.UserId == itemUpdated.UserId);
                    Source[Source.IndexOf(oldItem)] = itemUpdated;
                    Items = Source;
                }
            }
            catch (RentariaException cex)
            {
                await messagingService.ShowMessageAsync(cex);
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
        /// Sends the card to the loader for the current TypeFilter and returns the updated copy, or
        /// null when no case matches.
        /// </summary>
        async Task<ItemsDTO> MoreInfo(ItemsDTO item)
        {
            try
            {
                    switch (TypeFilter)
                    {
                        case TypeFilterEnum.day:
                            return await MoreInfoCommandDay(item); 
                            
                        case TypeFilterEnum.week:
                            return await MoreInfoCommandWeek(item); 
                            

                        case TypeFilterEnum.month:
                            return await MoreInfoCommandMonth(item);
                            

                        case TypeFilterEnum.year:
                            return await MoreInfoCommandYear(item);
                            

                        case TypeFilterEnum.custom:
                            return await MoreInfoCommandCustom(item);
                            
                    }
                    return null;
            }
            catch (RentariaException cex)
            {
                throw cex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Handles a tap on a summary row. IsBusy makes overlapping taps return at once, and this
        /// handler does not change CanExecute.
        /// </summary>
        async Task OnTimerRecordSelectionChange()
        {
            if (IsBusy)
                return;

            try
            
            {
                IsBusy = true;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // On the day level only records with a positive TimeRecordId open the detail
                    // page. Rows with other ids do nothing.
                    if (TypeFilter == TypeFilterEnum.day && selectedTimeRecord.TimeRecordId > 0)
                    {
                        TimeRecordExtended tmr = await timeRecordsBL.GetByTimeRecordId(selectedTimeRecord.TimeRecordId);

                        if (tmr != null)
                        {
                            TimeRecordDetailView timeRecordDetailView = new TimeRecordDetailView(tmr);

                            await Navigation.PushAsync(timeRecordDetailView);
                        }
                    }
                    else if (TypeFilter == TypeFilterEnum.week)
                    {
                        // A row in the week view narrows to that row's single day.
                        selectedDate = selectedTimeRecord.Date;

                        selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 0, 0, 0);
                        selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 23, 59, 59);

                        // TypeFilter is set before the reload, so MoreInfo chooses the loader for
                        // the new level.
                        TypeFilter = TypeFilterEnum.day;

                        await Change_Filter(TypeFilter);
                    }
                    else if (TypeFilter == TypeFilterEnum.month)
                    {
                        selectedDate = selectedTimeRecord.Date;

                        // A row in the month view narrows to the Monday-based week that contains
                        // that row's date.
                        selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                        selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                        

                        TypeFilter = TypeFilterEnum.week;

                        await Change_Filter(TypeFilter);
                    }
                    else if (TypeFilter == TypeFilterEnum.year)
                    {
                        selectedDate = selectedTimeRecord.Date;

                        // A row in the year view narrows to that row's whole month.
                        selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                        selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, System.DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                        

                        TypeFilter = TypeFilterEnum.month;

                        await Change_Filter(TypeFilter);
                    }
                    else if (TypeFilter == TypeFilterEnum.custom && CustomDetail)
                    {
                        // A detailed custom view narrows to the tapped day. A custom view without
                        // detail ignores taps.
                        selectedDate = selectedTimeRecord.Date;

                        selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 0, 0, 0);
                        selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 23, 59, 59);

                        TypeFilter = TypeFilterEnum.day;

                        await Change_Filter(TypeFilter);
                    }



                }
            }
            catch (RentariaException cex)
            {
                await messagingService.ShowMessageAsync(cex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds a toggled copy of the card for a single day. Collapsing clears the loaded data,
        /// and expanding loads records, schedule, holidays and project time and formats the summary
        /// strings.
        /// </summary>
        async Task<ItemsDTO> MoreInfoCommandDay(ItemsDTO itemToModify)
        {
            try
            {

                ItemsDTO item = new ItemsDTO(itemToModify);

                item.IsVisible = !item.IsVisible;

                if (!item.IsVisible)
                {
                    item.TimeRecords = null;
                    item.Schedule = null;

                    // The collapsed card gets empty summary strings so no stale totals stay on it.
                    item.Worked = "";
                    item.WorkedEstimated = "";
                    item.WorkedDeviation = "";
                    item.Paused = "";
                    item.PausedEstimated = "";
                    item.PausedDeviation = "";
                }
                else
                {

                    // The loads run one after another and all use the selected day's range.
                    item.TimeRecords = await GetMyCalendarByDay(item.UserId, selectedDateStart, selectedDateEnd);
                    item.Schedule = await GetDaySchedulesByUserAndDay(item.UserId, selectedDateStart.Year, selectedDateStart.DayOfYear);
                    // The calendar-day text is copied from the workCalendarDay field after the
                    // schedule load.
                    item.WorkcalendarDay = workCalendarDay;
                    var holidays = await GetHolidays(item.UserId, selectedDateStart, selectedDateEnd);

                    // holidays.Item1 is the approved count and Item2 is the pending count. Both
                    // are appended to localized labels.
                    item.HolidaysApproved = Resources.AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + holidays.Item1.ToString();
                    item.HolidaysPending = Resources.AppResources.MyCalendarTimerecordsPage_PendingHolidays + holidays.Item2.ToString();


                    var workedEstimated = GetSummaryTimeRecordsByDay(item.TimeRecords);
                    long summaryScheduleToWork = 0;
                    long pausedEstimated = 0;

                    if (holidays.Item1 > 0)
                    {
                        item.WorkcalendarDay = Resources.AppResources.MyCalendarTimerecordsPage_Holidays ;
                        // The value -2 marks a holiday. A value of -1 or more is shown as a
                        // planned time with a deviation. -2 shows the holiday text, and any other
                        // negative shows the no-schedule text.
                        summaryScheduleToWork = -2;
                        pausedEstimated = -2;
                    }
                    else
                    {
                        summaryScheduleToWork = GetSummaryScheduleToWorkByDay(item.Schedule);
                        pausedEstimated = GetSummaryScheduleToPauseByDay(item.Schedule);
                    }

                    item.Worked = Resources.AppResources.MyCalendarTimerecordsPage_Worked + GetDHMS(workedEstimated);

                    // For example, a schedule summary of -1 shows Planned with the no-schedule
                    // text, and the deviation line becomes a single space.
                    item.WorkedEstimated = summaryScheduleToWork > -1 ? Resources.AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(summaryScheduleToWork) : summaryScheduleToWork != -2 ? Resources.AppResources.MyCalendarTimerecordsPage_Planned + Resources.AppResources.MyCalendarTimerecordsPage_NoSchedule : Resources.AppResources.MyCalendarTimerecordsPage_Holidays;
                    // The deviation is worked minus planned, so it comes out negative when the
                    // user worked less than planned.
                    item.WorkedDeviation = summaryScheduleToWork > -1 ? Resources.AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS( workedEstimated - summaryScheduleToWork ) : " ";

                    var pausedWorked = GetSummaryPausesRecordsByDay(item.TimeRecords);

                    item.Paused = Resources.AppResources.MyCalendarTimerecordsPage_Pauses + GetDHMS(pausedWorked);

                    item.PausedEstimated = pausedEstimated > -1 ? Resources.AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(pausedEstimated) : pausedEstimated != -2 ? Resources.AppResources.MyCalendarTimerecordsPage_Planned + Resources.AppResources.MyCalendarTimerecordsPage_NoSchedule : Resources.AppResources.MyCalendarTimerecordsPage_Holidays;
                    // The pause deviation uses the same rule: recorded pauses minus planned
                    // pauses, shown only when the plan is -1 or more.
                    item.PausedDeviation = pausedEstimated > -1 ? Resources.AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(pausedWorked - pausedEstimated ) : " ";

                    // Project time is summed over the same day range and formatted like the other
                    // totals.
                    long summaryProjects = await GetSummaryProjects(item.UserId, selectedDateStart, selectedDateEnd);
                    item.WorkedProjects = Resources.AppResources.MyCalendarTimerecordsPage_Projects + GetDHMS(summaryProjects);


                }

                // Returns the copy, and the caller swaps it into Items in place of the original
                // card.
                return item;

            }
            catch (RentariaException cex)
            {
                throw cex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

    }
}

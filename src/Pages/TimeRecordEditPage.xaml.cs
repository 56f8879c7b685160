/*
 * Lets the user change the date and time of one time record, or withdraw its validation. The
 * constructor loads the record into the pickers. InitializeScreen then picks one of two layouts: a
 * validated record shows only the unvalidate view, and an unvalidated record shows the editors
 * with an OK button. Saving joins the pickers into one DateTime, can clear the location, and sends
 * the record to the time record business layer, turning each rule exception into its own alert. A
 * successful save raises TimeRecordModified and pops the page, while unvalidating rebuilds the
 * screen in edit mode.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Exceptions;
using RalleLia.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    public partial class TimeRecordEditPage : ContentPage

    {
        /// <summary>
        /// The record being edited, changed in place by both save and unvalidate.
        /// </summary>
        private TimeRecordExtended _timeRecord;
        private GlobalVariables _gv;

        /// <summary>
        /// Raised only after UpdateAsync reports success, just before the page is popped.
        /// </summary>
        public event EventHandler TimeRecordModified;

        /// <summary>
        /// Only builds the XAML: _timeRecord and _gv stay null, no toolbar items are added and the
        /// pickers keep their defaults.
        /// </summary>
        public TimeRecordEditPage()
        {
            InitializeComponent();
        }

        public TimeRecord TimeRecord { get { return _timeRecord; } }

        public TimeRecordEditPage(TimeRecordExtended timeRecord)
        {
            InitializeComponent();

            _gv = GlobalVariables.Instance;
            _timeRecord = timeRecord;
            // Must run after _gv and _timeRecord are set, because InitializeScreen reads
            // LoggedUser and ValidationDate.
            InitializeScreen();
            
            // LocalTime is split in two, e.g. a value at 14:30 gives its midnight date to
            // PickerDate and 14:30:00 to PickerTime.
            PickerDate.Date = timeRecord.LocalTime.Date;
            PickerTime.Time = timeRecord.LocalTime.TimeOfDay;

            // The location row is hidden when there is no location information or it was never
            // captured, so the switch cannot be seen.
            if (_timeRecord.GeoInformation == null ||
                _timeRecord.GeoInformation.Source == ELocationSource.CannotDetect ||
                _timeRecord.GeoInformation.Source == ELocationSource.NotAuthorized)
            {
                StackAddress.IsVisible = false;
            }

        }

        private void InitializeScreen()
        {
            // Cleared first because InitializeScreen runs again after unvalidation; without this,
            // the old Unvalidate button would stay next to the new OK button.
            ToolbarItems.Clear();

            if (_timeRecord.ValidationDate.HasValue)
            {
                StackUnvalidate.IsVisible = true;
                StackTimeRecordInfo.IsVisible = false;

                // Only the record's owner gets an action; anyone else sees just the description
                // with an empty toolbar.
                if (_timeRecord.UserId == _gv.LoggedUser.Id)
                {
                    ToolbarItem unvalidateTool = new ToolbarItem(AppResources.TimeRecordEdit_Unvalidate, "", UnvalidateTimeRecordAsync);
                    ToolbarItems.Add(unvalidateTool);
                }
                    
            }
            else
            {
                ToolbarItem okTool = new ToolbarItem(AppResources.Ok, "", SaveTimeRecordAsync);
                ToolbarItems.Add(okTool);
                StackUnvalidate.IsVisible = false;
                StackTimeRecordInfo.IsVisible = true;
            }

        }



        private async void SaveTimeRecordAsync()
        {
            try
            {
                var gv = GlobalVariables.Instance;

                // When editing another user's record, the save is refused while that user has any
                // assisted time records, i.e. the count is above zero.
                if (_timeRecord.UserId != gv.LoggedUser.Id)
                {
                    if (await _gv.GetAssistedTimeRecordsBL().GetNumberAssistedTimeRecordsGeneratedForUserAsync(_timeRecord.UserId) > 0)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_CannotEditAsUserHasPendingAssistedTimeRecords, AppResources.Alert_Ok);
                        return;
                    }
                }


                // PickerDate.Date is midnight of the chosen day; adding, for example, 08:15 as
                // 29,700,000 ms gives 08:15:00.000 on that day.
                DateTime selectedDateTime = PickerDate.Date;
                selectedDateTime = selectedDateTime.AddMilliseconds(PickerTime.Time.TotalMilliseconds);

                // SpecifyKind only relabels the kind and does not shift the clock value, so
                // LocalTime keeps exactly the time that was picked.
                DateTime timeRecordUTC = DateTime.SpecifyKind(selectedDateTime, DateTimeKind.Utc);

                _timeRecord.LocalTime = timeRecordUTC;

                // With the switch off, the location is wiped: the source becomes NotAuthorized,
                // which also hides the location row the next time the page opens.
                if(!SwitchMaintainPosition.IsToggled)
                {
                    _timeRecord.GeoInformation.Source = ELocationSource.NotAuthorized;
                    _timeRecord.GeoInformation.Latitude = null;
                    _timeRecord.GeoInformation.Longitude = null;
                    _timeRecord.GeoInformation.Address = "";
                }


                // If UpdateAsync returns false, the page stays open with no message; rule
                // violations arrive instead as the typed exceptions caught below.
                if (await gv.GetTimeRecordBL().UpdateAsync(_timeRecord.ToTimeRecord()))
                {

                    // Non-managers are warned that their edit still needs approval before the page
                    // closes.
                    if (gv.LoggedUser.Role != ERole.Manager)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_PendingApproval, AppResources.Alert_Ok);
                    }

                    if (TimeRecordModified != null)
                    {
                        TimeRecordModified(this, EventArgs.Empty);
                    }

                    // The page is popped only after success; on any caught exception the user
                    // stays on the page to correct the date.
                    Navigation.PopAsync();
                }
            }
            catch (DateAfterNextTimeRecordException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateAfterNextTimeRecordException, AppResources.Alert_Ok);
            }
            catch (DateBeforePriorTimeRecordException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateBeforePriorTimeRecordException, AppResources.Alert_Ok);
            }
            catch (PauseLaterResumeException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_PauseLaterResumeException, AppResources.Alert_Ok);
            }
            catch (ResumePriorPauseException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_ResumePriorPauseException, AppResources.Alert_Ok);
            }
            catch (DateOverlapsPausesException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateOverlapsPausesException, AppResources.Alert_Ok);
            }
            catch (DateOverlapsNextWorkDayException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateOverlapsNextWorkDayException, AppResources.Alert_Ok);
            }
            catch (StartDateLaterEndDateException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_StartDateLaterEndDateException, AppResources.Alert_Ok);
            }
            catch (EndDateBeforeStartDateException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_EndDateBeforeStartDateException, AppResources.Alert_Ok);
            }
            catch (DateOutWorkdayException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateOutWorkdayException, AppResources.Alert_Ok);
            }
            catch (FutureDateException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_FutureDateException, AppResources.Alert_Ok);
            }
            catch (DateOverlapsPreviousWorkdayException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateOverlapsPreviousWorkdayException, AppResources.Alert_Ok);
            }
            catch (InvalidDateOperationException)
            {
                // Unlike the rule alerts, this one is shown on the application's main page and is
                // not awaited.
                Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.TimeRecordEdit_InvalidDate, AppResources.Alert_Ok);
            }
            catch (NoInternetConnectionException)
            {
                // The connection alert is sent to the main thread and also shown on the
                // application's main page.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);

                });
            }
            catch (NewWorkdayOverlapsWithaRequestedHolidayException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException, AppResources.Ok);
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown out of this async void handler.
                throw ex;
            }
        }

        /// <summary>
        /// No exceptions are handled here, so a failing server call skips the alert and leaves the
        /// screen unchanged.
        /// </summary>
        private async void UnvalidateTimeRecordAsync()
        {

            var gv = GlobalVariables.Instance;

            await gv.GetTimeRecordBL().UnvalidateTimeRecordAsync(_timeRecord.Id);
            await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_TimeRecordUnvalidated, AppResources.Alert_Ok);

            // Clearing the validation fields locally makes InitializeScreen switch to edit mode
            // with an OK button, without reloading the record.
            Device.BeginInvokeOnMainThread(() =>
            {
                _timeRecord.ValidatedBy = null;
                _timeRecord.ValidationDate = null;
                InitializeScreen();

            });



        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Logged on every appearance, including when the user comes back to this page.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TimeRecordEditPage", "root");
        }
    }
}

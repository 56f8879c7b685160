/*
 * Shows one time record: its type, local date, status image, pause details and a photo or map
 * panel, plus an Edit toolbar item that decides which editor, if any, the user may open. The
 * constructor keeps the record and builds one reusable TimeRecordEditPage for it. When that editor
 * reports a change, the details are redrawn from the same record object, and OnTimeRecordModified
 * passes it on to the caller. The Photo and Map buttons only change _optionSelected and call
 * RefreshMapPhotoInfo, which sets the visibility of both panels again each time.
 */
using System;
using System.Linq;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Exceptions;
using RalleLia.Components;
using RalleLia.Pages.Workdays;
using RalleLia.Resources;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    public partial class TimeRecordDetailPage : ContentPage
    {
        /// <summary>
        /// Created on the first record that has coordinates and reused afterwards; later calls only
        /// move its region.
        /// </summary>
        private Map _map;
        private TimeRecordExtended _timeRecord;
        /// <summary>
        /// Built once per page and pushed on each allowed edit, so its TimeRecordModified
        /// subscription is made only once.
        /// </summary>
        private TimeRecordEditPage _timeRecordEditPage;
        private WorkdayEditPage _workdayeditpage;

        public event EventHandler<TimeRecordExtended> OnTimeRecordModified;

        private enum EOptionSelected
        {
            Photo,
            Map
        }
        /// <summary>
        /// Chooses which panel RefreshMapPhotoInfo shows; SelectInitialOption sets its first value.
        /// </summary>
        private EOptionSelected _optionSelected;

        private GlobalVariables _gv;

        public TimeRecordDetailPage(TimeRecordExtended timeRecord)
        {
            InitializeComponent();

            _timeRecord = timeRecord;
            _timeRecordEditPage = new TimeRecordEditPage(_timeRecord);
            _timeRecordEditPage.TimeRecordModified += TimeRecordModified;

            _gv = GlobalVariables.Instance;

            ShowTimeRecordInfo();
            SelectInitialOption();

            ToolbarItem editButton = new ToolbarItem(AppResources.Edit, "", () => EditTimeRecordAsync());
            ToolbarItems.Add(editButton);
        }

        private void RefreshMapPhotoInfo()
        {
            // All four panels are hidden and both buttons reset first, so after the switch exactly
            // one panel and one highlighted button remain.
            StackMap.IsVisible = false;
            StackMapInstructions.IsVisible = false;

            StackPhoto.IsVisible = false;
            StackPhotoInstructions.IsVisible = false;

            BtnMap.BackgroundColor = RentariaColors.ButtonUnPressed;
            BtnPhoto.BackgroundColor = RentariaColors.ButtonUnPressed;

            switch(_optionSelected)
            {
                case EOptionSelected.Photo:

                    if(!String.IsNullOrEmpty(_timeRecord.PhotoURL))
                    {
                        StackPhoto.IsVisible = true;
                        ImgPhoto.Source = ImageSource.FromUri(new Uri(_timeRecord.PhotoURL));
                    }
                    else
                    {
                        StackPhotoInstructions.IsVisible = true; 
                    }

                    BtnPhoto.BackgroundColor = RentariaColors.Orange;

                    break;

                case EOptionSelected.Map:

                    // A null or zero latitude counts as no location and shows the map instructions
                    // instead of the map.
                    if(_timeRecord.GeoInformation != null && _timeRecord.GeoInformation.Latitude != null && _timeRecord.GeoInformation.Latitude != 0)
                    {
                        StackMap.IsVisible = true;
                    }
                    else
                    {
                        StackMapInstructions.IsVisible = true; 
                    }

                    BtnMap.BackgroundColor = RentariaColors.Orange;

                    break;
            }
        }

        private void SelectInitialOption()
        {
            // Photo is the default, and Map is chosen only when there is no photo URL but a
            // non-zero latitude. For example, an empty PhotoURL with latitude 40.4 gives Map,
            // while an empty PhotoURL with no geo data stays on Photo and shows the photo
            // instructions.
            _optionSelected = EOptionSelected.Photo;
            if(String.IsNullOrEmpty(_timeRecord.PhotoURL) && _timeRecord.GeoInformation != null && _timeRecord.GeoInformation.Latitude != null && _timeRecord.GeoInformation.Latitude != 0)
            {
                _optionSelected = EOptionSelected.Map;
            }

            RefreshMapPhotoInfo();
        }

        private void ShowTimeRecordInfo()
        {
            LabelType.Text = _timeRecord.TypeFriendly;
            // "F" is the culture's full date and long time pattern, so the label shows the
            // weekday, the date and the time with seconds.
            LabelDate.Text = _timeRecord.LocalTime.ToString("F") ?? "";
            LabelAddress.Text = "";

            ImageStatus.Source = _timeRecord.GetImage;

            LabelPauseDescription.IsVisible = false;
            // Pause details apply only to PauseWorkday records: the reason is appended as "<type>
            // (<reason>)", and extra information gets its own label, which otherwise stays hidden.
            if(_timeRecord.Type == ETimeRecordType.PauseWorkday)
            {
                if(_timeRecord.PauseReason.HasValue)
                {
                    LabelType.Text = LabelType.Text + " (" + _timeRecord.PauseReason.Value.ToFriendlyString() + ")";
                }
                if(!String.IsNullOrEmpty(_timeRecord.PauseExtraInformation))
                {
                    LabelPauseDescription.Text = AppResources.TimeRecordDetail_Reason + " " + _timeRecord.PauseExtraInformation;
                    LabelPauseDescription.IsVisible = true;
                }
            }

            // Both coordinates must be present and non-zero for the map to be built or recentred;
            // otherwise the address label shows the no-location text.
            if(_timeRecord.GeoInformation != null && _timeRecord.GeoInformation.Latitude != null &&
                _timeRecord.GeoInformation.Longitude != null && _timeRecord.GeoInformation.Latitude != 0 && _timeRecord.GeoInformation.Longitude != 0)
            {
                // In the constructor, RefreshMapPhotoInfo runs afterwards and sets the final
                // visibility from the selected option; after an edit, only this method runs.
                StackMap.IsVisible = true;

                double latitude = Convert.ToDouble(_timeRecord.GeoInformation.Latitude);
                double longitude = Convert.ToDouble(_timeRecord.GeoInformation.Longitude);

                string type = _timeRecord.TypeFriendly;
                string address = _timeRecord.GeoInformation.Address;

                LabelAddress.Text = _timeRecord.GeoInformation.Address;

                // InitializeMap must run before AddPin, because AddPin uses _map, which stays null
                // until the first call.
                InitializeMap(latitude, longitude);
                AddPin(latitude, longitude, type, address);
            }
            else
            {
                StackMap.IsVisible = false;
                LabelAddress.Text = AppResources.TimeRecordDetail_NoLocationDetected;
            }
        }

        private void TimeRecordModified(object sender, EventArgs e)
        {
            // Redraws from _timeRecord, the same object passed to the edit page, then hands that
            // object to the caller.
            ShowTimeRecordInfo();
            OnTimeRecordModified?.Invoke(this, _timeRecord);
        }

        private async void EditTimeRecordAsync()
        {
            try
            {
                // Editing is refused while the record's user has any generated assisted time
                // records, that is, while the count is above 0.
                int numberAssistedTimeRecordsGeneratedForUser = await _gv.GetAssistedTimeRecordsBL().GetNumberAssistedTimeRecordsGeneratedForUserAsync(_timeRecord.UserId);
                if(numberAssistedTimeRecordsGeneratedForUser > 0)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_CannotEditAsUserHasPendingAssistedTimeRecords, AppResources.Alert_Ok);

                    return;
                }

                // The records of the same workday decide the route: an empty list does nothing, a
                // workday with an EndWorkday record opens WorkdayEditPage, and an unfinished
                // workday can open the single-record editor only for a manager.
                System.Collections.Generic.List<TimeRecordExtended> timeRecordList = await _gv.GetTimeRecordBL().GetByWorkDayAsync(_timeRecord.WorkDayId);

                if(timeRecordList.Count > 0)
                {
                    TimeRecordExtended endWorkday = timeRecordList.FirstOrDefault(f => f.Type == ETimeRecordType.EndWorkday);

                    if(endWorkday is null)
                    {
                        if(_gv.LoggedUser.Role == ERole.Manager)
                        {
                            // For an unfinished workday, a manager gets the single-record editor
                            // only when there are no work intervals: a null result or 0 intervals
                            // opens it, and 1 or more shows the not-finished warning.
                            var workIntervalsDTO = await _gv.GetMyProjectsBL().GetWorkIntervalsByWorkdayIdAsync(_timeRecord.WorkDayId);

                            if(workIntervalsDTO == null || workIntervalsDTO.workIntervals.Count == 0)
                                await Navigation.PushAsync(_timeRecordEditPage);
                            else
                                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_WorkdayNotFinishedManager, AppResources.Alert_Ok);
                        }
                        else
                            await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_WorkdayNotFinishedEmployeed, AppResources.Alert_Ok);

                        return;
                    }

                    // A new WorkdayEditPage is created on each tap for a finished workday.
                    _workdayeditpage = new WorkdayEditPage(_timeRecord.UserId, _timeRecord.WorkDayId);

                    await Navigation.PushAsync(_workdayeditpage);
                }
            }
            catch(NoInternetConnectionException)
            {
                // The no-connection alert is shown on the main thread through the application's
                // main page.
                Device.BeginInvokeOnMainThread(() => { Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok); });

                return;
            }
        }

        private void Handle_PhotoClicked(object sender, EventArgs e)
        {
            _optionSelected = EOptionSelected.Photo;
            RefreshMapPhotoInfo();
        }

        private void Handle_ViewHistoryClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new TimeRecordHistoryInfoPage(_timeRecord.Id));
        }

        private void Handle_MapClicked(object sender, EventArgs e)
        {
            _optionSelected = EOptionSelected.Map;
            RefreshMapPhotoInfo();
        }

        //------------------------------------------
        // Map
        //------------------------------------------
        private void InitializeMap(double latitude, double longitude)
        {
            if(_map == null)
            {
                // Centres the map on the record with a 200 m radius, and shows the user's position
                // only if location services are enabled.
                _map = new Map(MapSpan.FromCenterAndRadius(new Position(latitude, longitude), Distance.FromMeters(200)))
                {
                    IsShowingUser = LocationUtils.AreLocationServicesEnabled()
                };

                _map.HeightRequest = 100;
                _map.WidthRequest = 100;
                // FillAndExpand lets the map grow within StackMap beyond the 100-unit size
                // request.
                _map.VerticalOptions = LayoutOptions.FillAndExpand;
                _map.HorizontalOptions = LayoutOptions.FillAndExpand;

                StackMap.Children.Add(_map);
            }
            else
            {
                // Later calls recentre the existing map instead of adding a second one to
                // StackMap.
                _map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitude, longitude), Distance.FromMeters(200)));
            }
        }

        private void AddPin(double latitude, double longitude, string text, string address)
        {
            // Clearing first leaves a single pin when the details are redrawn after an edit.
            _map.Pins.Clear();

            Position position = new Position(latitude, longitude);
            Pin pin = new Pin
            {
                Type = PinType.Place,
                Position = position,
                Label = text,
                Address = address
            };
            _map.Pins.Add(pin);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Logs the screen view on each appearance, including returns from the edit pages.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TimeRecordDetailPage", "root");
        }
    }
}

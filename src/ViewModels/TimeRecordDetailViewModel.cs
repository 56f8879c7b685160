/*
 * Shows one TimeRecordExtended on a detail page. When the page appears, it fills labels with the
 * record's type, pause reason, local time and address, pins the location on a Xamarin.Forms map,
 * and then chooses whether the photo pane or the map pane is shown. The map is built once and
 * handed to the view through the AddMap callback; later records only recenter it. EditCommand asks
 * the business-logic classes whether the record may be edited, then opens either a single-record
 * editor or the whole-workday editor, and subscribes to a MessagingCenter key so the record is
 * reloaded when the workday editor reports back. All gated commands share the CanExecute busy
 * flag. The helper methods rethrow errors to the command that called them, which shows a
 * RentariaException through the MessagingService as a message and any other exception as a
 * warning.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Styles;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace RalleLia.ViewModels
{
    public partial class TimeRecordDetailViewModel : BaseViewModel
    {
        MessagingService messagingService;
        AssistedTimeRecordsBL assistedTimeRecordsBL;
        TimeRecordsBL timeRecordsBL;
        MyProjectsBL myProjectsBL;
        /// <summary>
        /// Created by InitializeMap for the first record that has a location and reused afterwards;
        /// it stays null while no located record has been shown.
        /// </summary>
        Map map;

        public INavigation Navigation { get; set; }
        /// <summary>
        /// Receives the map when it is first created so the view can place it in its layout; it has
        /// to be assigned before a record with a location is displayed.
        /// </summary>
        public Action<Map> AddMap { get; set; }
        /// <summary>
        /// The record being displayed; it must be set before OnAppearingCommand runs, and
        /// UpdateTimeRecord replaces it with a freshly loaded copy.
        /// </summary>
        public TimeRecordExtended TimeRecord { get; set; }

        /// <summary>
        /// Which pane, Photo or Map, RefreshMapPhotoInfo displays; it is set by SelectInitialOption
        /// and by the Photo and Map commands.
        /// </summary>
        EPhotoMap optionSelected;
        bool canExecute;
        string labelTypeText;
        string labelPauseDescriptionText;
        string labelDateText;
        string labelAddressText;
        bool labelPauseDescriptionIsVisible;
        string imageStatusSource;
        bool stackMapIsVisible;
        bool stackMapInstructionsIsVisible;
        bool stackPhotoIsVisible;
        bool stackPhotoInstructionsIsVisible;
        ImageSource imgPhotoSource;


        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                // Re-evaluates the predicates of the gated commands. OnDisappearingCommand is not
                // listed because it was built without a predicate.
                OnAppearingCommand.ChangeCanExecute();
                PhotoCommand.ChangeCanExecute();
                MapCommand.ChangeCanExecute();
                ViewHistoryCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
            }
        }
        public string LabelTypeText
        {
            get { return labelTypeText; }
            set
            {
                SetProperty(ref labelTypeText, value);
            }
        }
        public string LabelPauseDescriptionText
        {
            get { return labelPauseDescriptionText; }
            set
            {
                SetProperty(ref labelPauseDescriptionText, value);
            }
        }
        public string LabelDateText
        {
            get { return labelDateText; }
            set
            {
                SetProperty(ref labelDateText, value);
            }
        }
        public string LabelAddressText
        {
            get { return labelAddressText; }
            set
            {
                SetProperty(ref labelAddressText, value);
            }
        }
        public bool LabelPauseDescriptionIsVisible
        {
            get { return labelPauseDescriptionIsVisible; }
            set
            {
                SetProperty(ref labelPauseDescriptionIsVisible, value);
            }
        }
        public string ImageStatusSource
        {
            get { return imageStatusSource; }
            set
            {
                SetProperty(ref imageStatusSource, value);
            }
        }
        public bool StackMapIsVisible
        {
            get { return stackMapIsVisible; }
            set
            {
                SetProperty(ref stackMapIsVisible, value);
            }
        }
        public bool StackMapInstructionsIsVisible
        {
            get { return stackMapInstructionsIsVisible; }
            set
            {
                SetProperty(ref stackMapInstructionsIsVisible, value);
            }
        }
        public bool StackPhotoIsVisible
        {
            get { return stackPhotoIsVisible; }
            set
            {
                SetProperty(ref stackPhotoIsVisible, value);
            }
        }
        public bool StackPhotoInstructionsIsVisible
        {
            get { return stackPhotoInstructionsIsVisible; }
            set
            {
                SetProperty(ref stackPhotoInstructionsIsVisible, value);
            }
        }
        private Color btnMapBackgroundColor;
        public Color BtnMapBackgroundColor
        {
            get { return btnMapBackgroundColor; }
            set
            {
                SetProperty(ref btnMapBackgroundColor, value);
            }
        }
        private Color btnPhotoBackgroundColor;
        public Color BtnPhotoBackgroundColor
        {
            get { return btnPhotoBackgroundColor; }
            set
            {
                SetProperty(ref btnPhotoBackgroundColor, value);
            }
        }
        public ImageSource ImgPhotoSource
        {
            get { return imgPhotoSource; }
            set
            {
                SetProperty(ref imgPhotoSource, value);
            }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command PhotoCommand { get; }
        public Command MapCommand { get; }
        public Command ViewHistoryCommand { get; }
        public Command EditCommand { get; }

        public TimeRecordDetailViewModel(
            MessagingService _messagingService = null,
            AssistedTimeRecordsBL _assistedTimeRecordsBL = null,
            TimeRecordsBL _timeRecordsBL = null,
            MyProjectsBL _myProjectsBL = null)
        {
            // Set on the field, not the property, because the CanExecute setter calls
            // ChangeCanExecute on commands that are only created below.
            canExecute = true;
            this.messagingService = _messagingService;
            this.assistedTimeRecordsBL = _assistedTimeRecordsBL;
            this.timeRecordsBL = _timeRecordsBL;
            this.myProjectsBL = _myProjectsBL;
            
            Title = AppResources.TimeRecordDetail_Title;

            OnAppearingCommand = new Command(
                async () => await ExecuteOnAppearingCommand(),
                () => CanExecute);
            
            OnDisappearingCommand = new Command(
                () => ExecuteOnDisappearingCommand());

            PhotoCommand = new Command(
                async () => await ExecutePhotoCommand(),
                () => CanExecute);

            MapCommand = new Command(
                async () => await ExecuteMapCommand(),
                () => CanExecute);

            ViewHistoryCommand = new Command(
                async () => await ExecuteViewHistoryCommand(),
                () => CanExecute);

            EditCommand = new Command(
                async () => await ExecuteEditCommand(),
                () => CanExecute);

            // Both tab buttons start unpressed; RefreshMapPhotoInfo later paints the selected one
            // orange.
            BtnMapBackgroundColor = RentariaColors.ButtonUnPressed;
            BtnPhotoBackgroundColor = RentariaColors.ButtonUnPressed;
        }

        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // The loading dialog is disposed when the block ends, including when an exception
                // leaves it.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // ShowTimeRecordInfo must run first, because it creates the map and pin.
                    // SelectInitialOption then resets every pane flag through RefreshMapPhotoInfo,
                    // so the final visibility of the stacks is decided there.
                    ShowTimeRecordInfo();
                    SelectInitialOption();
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

        async Task ExecutePhotoCommand()
        {
            try
            {
                CanExecute = false;
                // Switching panes only changes optionSelected and redraws; no data is loaded.
                optionSelected = EPhotoMap.Photo;
                RefreshMapPhotoInfo();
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

        async Task ExecuteMapCommand()
        {
            try
            {
                CanExecute = false;
                optionSelected = EPhotoMap.Map;
                RefreshMapPhotoInfo();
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

        async Task ExecuteViewHistoryCommand()
        {
            try
            {
                CanExecute = false;
                // Opens the history page for the current record's Id, so TimeRecord must be set
                // here.
                TimeRecordHistoryInfoView timeRecordHistoryInfoView = new TimeRecordHistoryInfoView(TimeRecord.Id);
                await Navigation.PushAsync(timeRecordHistoryInfoView);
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

        async Task ExecuteEditCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Check if user has assisted time records pending
                    int numberOfPendingAssistedTimeRecords = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedForUserAsync(TimeRecord.UserId);
                    // Any pending assisted time record for the record's user blocks editing,
                    // whatever state the workday is in.
                    if (numberOfPendingAssistedTimeRecords > 0)
                    {
                        await messagingService.ShowWarningAsync(AppResources.TimeRecordEdit_CannotEditAsUserHasPendingAssistedTimeRecords);
                    }
                    else
                    {
                        // Loads every record of the same workday. An empty list falls through all
                        // branches, so no editor opens and no warning is shown.
                        List<TimeRecordExtended> timesRecordsList = await timeRecordsBL.GetByWorkDayAsync(TimeRecord.WorkDayId);

                        // If workday is not finished
                        if (timesRecordsList.Count > 0)
                        {
                            // Whether an EndWorkday record exists decides whether the workday
                            // counts as finished and which editor applies.
                            var timeRecordEndWorkday = timesRecordsList.FirstOrDefault(f => f.Type == ETimeRecordType.EndWorkday);

                            if (timeRecordEndWorkday == null)
                            {
                                // For an unfinished workday only a manager can edit, and only this
                                // single record through TimeRecordEditView; any other role just
                                // gets a warning.
                                if (SessionData.LoggedUser.Role == ERole.Manager)
                                {
                                    //EndWorkday in progress?
                                    var workIntervals = await myProjectsBL.GetWorkIntervalsByWorkdayIdAsync(TimeRecord.WorkDayId);
                                    // A null result or an empty workIntervals list lets the
                                    // manager open the single-record editor; if any interval is
                                    // present, the workday-not-finished warning is shown instead.
                                    if (workIntervals == null || workIntervals.workIntervals.Count == 0)
                                    {
                                        TimeRecordEditView timeRecordEditView = new TimeRecordEditView(TimeRecord);
                                        await Navigation.PushAsync(timeRecordEditView);
                                    }
                                    else
                                    {
                                        await messagingService.ShowWarningAsync(AppResources.TimeRecordEdit_WorkdayNotFinishedManager);
                                    }
                                }
                                else
                                {
                                    await messagingService.ShowWarningAsync(AppResources.TimeRecordEdit_WorkdayNotFinishedEmployeed);
                                }
                            }

                            // If workday is finished
                            else
                            {
                                // Unsubscribing before subscribing keeps exactly one handler for
                                // this page even when Edit is tapped several times. The handler
                                // reloads the record when a WorkdayEditViewModel sends this key.
                                MessagingCenter.Unsubscribe<WorkdayEditViewModel>(this, "TimeRecordDetail_UpdateRecord");
                                MessagingCenter.Subscribe<WorkdayEditViewModel>(this, "TimeRecordDetail_UpdateRecord", async (obj) =>
                                {
                                    await UpdateTimeRecord();
                                });

                                // A finished workday is edited as a whole, identified by the
                                // record's user id and workday id.
                                WorkdayEditView workdayEditView = new WorkdayEditView(TimeRecord.UserId, TimeRecord.WorkDayId);
                                await Navigation.PushAsync(workdayEditView);
                            }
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


        /// <summary>
        /// Handler for the workday editor's message. It removes its own subscription first, so one
        /// edit session triggers at most one reload, and EditCommand has to subscribe again for the
        /// next session.
        /// </summary>
        async Task UpdateTimeRecord()
        {
            try
            {
                CanExecute = false;

                // Unsubscribe from refresh to finish worksday edit
                MessagingCenter.Unsubscribe<WorkdayEditViewModel>(this, "TimeRecordDetail_UpdateRecord");

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {

                    // Reloads the record by its Id from TimeRecordsBL, then redraws the labels,
                    // map pin and pane from the new data in the same order used when the page
                    // appears.
                    TimeRecord = await this.timeRecordsBL.GetByTimeRecordId(TimeRecord.Id);

                    ShowTimeRecordInfo();
                    SelectInitialOption();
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

        void ShowTimeRecordInfo()
        {
            try
            {
                LabelTypeText = TimeRecord.TypeFriendly;
                // "F" is the culture's full date and long time pattern, so both date and time of
                // the record's local time are shown.
                LabelDateText = TimeRecord.LocalTime.ToString("F") ?? "";
                // Reset so a record without a location does not keep the previous record's
                // address; the location branch below overwrites it.
                LabelAddressText = "";
                ImageStatusSource = TimeRecord.GetImage;

                // Hidden by default and shown only for a pause record that has extra information,
                // so a reloaded record never shows an old description.
                LabelPauseDescriptionIsVisible = false;
                if (TimeRecord.Type == ETimeRecordType.PauseWorkday)
                {
                    if (TimeRecord.PauseReason != null)
                    {
                        // Appends the friendly reason in parentheses: a type text T and a friendly
                        // reason R give "T (R)".
                        LabelTypeText += " (" + ((EPauseReason)TimeRecord.PauseReason).ToFriendlyString() + ")";
                    }

                    if (!string.IsNullOrEmpty(TimeRecord.PauseExtraInformation))
                    {
                        LabelPauseDescriptionText = AppResources.TimeRecordDetail_Reason + " " + TimeRecord.PauseExtraInformation;
                        LabelPauseDescriptionIsVisible = true;
                    }
                }

                // A location counts only when both coordinates are present and non-zero. A point
                // with exactly 0.0 latitude or longitude is treated as missing and shows the
                // no-location text instead.
                if (TimeRecord.GeoInformation != null
                    && TimeRecord.GeoInformation.Latitude != null && TimeRecord.GeoInformation.Longitude != null
                    && TimeRecord.GeoInformation.Latitude != 0.0 && TimeRecord.GeoInformation.Longitude != 0.0)
                {
                    StackMapIsVisible = true;

                    var latitude = Convert.ToDouble(TimeRecord.GeoInformation.Latitude);
                    var longitude = Convert.ToDouble(TimeRecord.GeoInformation.Longitude);
                    var label = TimeRecord.TypeFriendly;
                    var address = TimeRecord.GeoInformation.Address;

                    LabelAddressText = TimeRecord.GeoInformation.Address;

                    // The map has to exist before AddPin runs, because AddPin works on the map
                    // field.
                    InitializeMap(latitude, longitude);
                    AddPin(latitude, longitude, label, address);
                }
                else
                {
                    StackMapIsVisible = false;
                    LabelAddressText = AppResources.TimeRecordDetail_NoLocationDetected;
                }
            }
            catch (RentariaException)
            {
                // Both handlers rethrow unchanged, leaving the display of the error to the calling
                // command's catch blocks; the other helpers below do the same.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        void InitializeMap(double latitude, double longitude)
        {
            try
            {
                // The first call builds a map centred on the point with a 200 m radius and passes
                // it to AddMap. Later calls reuse it and only move the visible region, so the view
                // only ever gets one map instance.
                if (map == null)
                {
                    map = new Map(MapSpan.FromCenterAndRadius(new Position(latitude, longitude), Distance.FromMeters(200)))
                    {
                        // The user's own position is shown only if location services are on when
                        // the map is created; this setting is not updated later.
                        IsShowingUser = LocationUtils.AreLocationServicesEnabled()
                    };

                    map.HeightRequest = 100;
                    map.WidthRequest = 100;
                    map.VerticalOptions = LayoutOptions.FillAndExpand;
                    map.HorizontalOptions = LayoutOptions.FillAndExpand;

                    AddMap(map);
                }
                else
                {
                    map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitude, longitude), Distance.FromMeters(200)));
                }
            }
            catch (RentariaException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        void AddPin(double latitude, double longitude, string text, string address)
        {
            try
            {
                // Clearing first leaves exactly one pin, the current record's, when the same map
                // is reused after a reload.
                map.Pins.Clear();

                var position = new Position(latitude, longitude);
                var pin = new Pin
                {
                    Type = PinType.Place,
                    Position = position,
                    Label = text,
                    Address = address
                };
                map.Pins.Add(pin);
            }
            catch (RentariaException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        void SelectInitialOption()
        {
            try
            {
                // Photo is the default. Map is chosen only when there is no photo URL and a
                // non-zero latitude exists; with neither, the Photo pane stays selected and shows
                // its instructions stack.
                optionSelected = EPhotoMap.Photo;

                if (string.IsNullOrEmpty(this.TimeRecord.PhotoURL) && this.TimeRecord.GeoInformation != null && this.TimeRecord.GeoInformation.Latitude != null && this.TimeRecord.GeoInformation.Latitude != 0.0)
                {
                    optionSelected = EPhotoMap.Map;
                }

                RefreshMapPhotoInfo();
            }
            catch (RentariaException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        void RefreshMapPhotoInfo()
        {
            try
            {
                // All four stacks and both button colours are reset first, so the switch below
                // leaves exactly one pane state and one highlighted button.
                StackMapIsVisible = false;
                StackMapInstructionsIsVisible = false;
                StackPhotoIsVisible = false;
                StackPhotoInstructionsIsVisible = false;
                BtnMapBackgroundColor = RentariaColors.ButtonUnPressed;
                BtnPhotoBackgroundColor = RentariaColors.ButtonUnPressed;

                switch (optionSelected)
                {
                    case EPhotoMap.Photo:
                        if (!string.IsNullOrEmpty(this.TimeRecord.PhotoURL))
                        {
                            StackPhotoIsVisible = true;
                            // The photo is loaded from the record's URL. A string that is not an
                            // absolute URI makes the Uri constructor throw, and the calling
                            // command reports that as a warning.
                            ImgPhotoSource = ImageSource.FromUri(new Uri(this.TimeRecord.PhotoURL));
                        }
                        else
                        {
                            StackPhotoInstructionsIsVisible = true;
                        }

                        BtnPhotoBackgroundColor = RentariaColors.Orange;
                        break;

                    case EPhotoMap.Map:
                        // Uses the same non-null, non-zero test on both coordinates as
                        // ShowTimeRecordInfo, so the map pane and the pin agree on whether a
                        // location exists.
                        if(this.TimeRecord.GeoInformation != null && this.TimeRecord.GeoInformation.Latitude != null && this.TimeRecord.GeoInformation.Latitude != 0.0
                            && this.TimeRecord.GeoInformation.Longitude != null && this.TimeRecord.GeoInformation.Longitude != 0.0)
                        {
                            StackMapIsVisible = true;
                        }
                        else
                        {
                            StackMapInstructionsIsVisible = true;
                        }

                        BtnMapBackgroundColor = RentariaColors.Orange;
                        break;
                }
            }
            catch (RentariaException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

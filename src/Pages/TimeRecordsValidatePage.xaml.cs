/*
 * Lists time records that are not yet validated so the user can validate the checked ones in one
 * action. The constructor starts loading on a background task without awaiting it.
 * LoadTimeRecordsAsync fetches the records and builds _vm with every item checked. It then
 * switches, on the main thread, between the list and the no-pending panel, and sets the toolbar.
 * The validate toolbar item runs ValidateTimeRecordsAsync, which reads the Checked flags in _vm,
 * validates those records one by one and then reloads the page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeRecordsValidatePage : ContentPage
    {
        private GlobalVariables _gv;

        /// <summary>
        /// Rebuilt on every load that finds records, and bound to TimeRecordList, so the Checked
        /// flags the user toggles are the ones ValidateTimeRecordsAsync reads.
        /// </summary>
        private List<TimeRecordValidateViewModelItem> _vm;

        public TimeRecordsValidatePage()
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;

            // Not awaited, so the constructor returns before any records arrive, and the list and
            // toolbar are filled in later from the main thread.
            LoadTimeRecords();
        }

        private void LoadTimeRecords()
        {
            Task.Run(async () =>
            {
                await LoadTimeRecordsAsync();
            });
        }

        private async Task LoadTimeRecordsAsync()
        {
            var temp_timeRecords = await _gv.GetTimeRecordBL().GetTimeRecordsNotValidatedAsync();
            // With nothing pending, the toolbar is cleared so no validate action is offered.
            if (temp_timeRecords.Count == 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    StackList.IsVisible = false;
                    StackNoPending.IsVisible = true;
                    this.ToolbarItems.Clear();
                });
            }
            else
            {
                _vm = new List<TimeRecordValidateViewModelItem>();
                foreach (var tr in temp_timeRecords)
                {
                    var vmItem = new TimeRecordValidateViewModelItem();
                    // Items start checked, so validating without touching the list validates every
                    // pending record.
                    vmItem.Checked = true;
                    vmItem.TimeRecord = tr;
                    _vm.Add(vmItem);
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    StackList.IsVisible = true;
                    StackNoPending.IsVisible = false;
                    TimeRecordList.ItemsSource = _vm;

                    var ti_validate = new ToolbarItem(RalleLia.Resources.AppResources.TimeRecordsValidate_Validate, "", ValidateTimeRecordsAsync, 0, 0);

                    // Clearing first keeps a single validate item after a reload, since a new
                    // ToolbarItem is created on each load.
                    this.ToolbarItems.Clear();
                    this.ToolbarItems.Add(ti_validate);
                });
            }
        }

        private async void ValidateTimeRecordsAsync()
        {
            bool answer = await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.TimeRecordsValidate_ConfirmValidation, RalleLia.Resources.AppResources.Alert_Ok, RalleLia.Resources.AppResources.Alert_Cancel);
            if (answer)
            {             
                // Calls run one at a time in list order; if one throws, the remaining records are
                // not attempted and neither the reload nor the success alert runs.
                foreach (var tr in _vm)
                {
                    if(tr.Checked)
                    {
                        await _gv.GetTimeRecordBL().ValidateTimeRecordAsync(tr.TimeRecord.Id);
                    }
                }

                // Reloading replaces _vm and the list with what the business layer still returns
                // as not validated, or shows the no-pending panel if that is empty.
                await LoadTimeRecordsAsync();
                await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.TimeRecordsValidate_ValidatedSuccessfully, RalleLia.Resources.AppResources.Alert_Ok);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TimeRecordsValidatePage", "root");
        }
    }

    internal class TimeRecordValidateViewModelItem
    {
        public bool Checked { get; set; }

        public TimeRecordExtended TimeRecord { get; set; }
    }
}

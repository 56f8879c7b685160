/*
 * Lets a user create, edit or delete a holidays policy through a form page. The constructor that
 * takes only the policy list starts with an empty form and shows the save-and-continue controls.
 * The constructor that also takes an id loads that policy and shows delete. Initialize fills the
 * pickers, fetches all users so that ids can be shown as names, and then loads the policy.
 * Approvers and assigned users are chosen on a separate page and held in the temp fields until a
 * save. Saving runs the local field checks, then a business-layer check, then an add or update,
 * and raises HolidaysPolicyModifiedEvent so the caller can refresh.
 */
using RalleLia.Audit;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Exceptions;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.HolidaysPolicies
{
    public partial class HolidaysPoliciesPage : ContentPage
    {
        /// <summary>
        /// Raised with null event args after an add, update or delete. It is also raised once when
        /// the page disappears if save-and-continue stored something. Every raise is null-checked,
        /// so having no subscriber is allowed.
        /// </summary>
        public event EventHandler HolidaysPolicyModifiedEvent;

        private GlobalVariables _gv;
        /// <summary>
        /// The policy being edited. It is null in create mode until the first save builds one, and
        /// save-and-continue resets it to null after each insert.
        /// </summary>
        private HolidaysPolicy _holidaysPolicy;
        /// <summary>
        /// The caller's list of existing policies, used for duplicate-name checks.
        /// Save-and-continue appends each new policy to this same list object, so later checks on
        /// this page see the new names too.
        /// </summary>
        private List<HolidaysPolicy> _holidayspolicies;
        /// <summary>
        /// All users from the business layer, used to turn user ids into display names. It stays
        /// null until LoadUsersAsync finishes.
        /// </summary>
        private List<User> _users;
        /// <summary>
        /// Set only by the edit constructor and used by delete. In create mode it stays 0, and the
        /// delete panel is never made visible.
        /// </summary>
        private long _holidaysPolicyId;
        /// <summary>
        /// True once save-and-continue has inserted at least one policy. OnDisappearing then raises
        /// the modified event a single time.
        /// </summary>
        private bool _somethingSaved;

        /// <summary>
        /// The current approver and assigned-user id selections. They come from the loaded policy
        /// or from the select-users page, and are copied onto the policy on save.
        /// </summary>
        private List<long> _approversTemp;
        private List<long> _assignedUsersTemp;

        /// <summary>
        /// Create mode: the form starts empty and the save-and-continue controls are shown.
        /// </summary>
        public HolidaysPoliciesPage(List<HolidaysPolicy> holidayspolicies)
        {
            InitializeComponent();

            // Id 0 makes Initialize skip loading a policy and keeps the type picker enabled.
            Initialize(0);

            ChangeSaveAndContinueElementsVisibility(true);

            _holidayspolicies = holidayspolicies;
        }

        /// <summary>
        /// Edit mode: loads the given policy, hides save-and-continue and exposes delete.
        /// </summary>
        public HolidaysPoliciesPage(long holidaysPolicyId, List<HolidaysPolicy> holidayspolicies)
        {
            InitializeComponent();

            _holidaysPolicyId = holidaysPolicyId;
            _holidayspolicies = holidayspolicies;

            Initialize(_holidaysPolicyId);

            ChangeSaveAndContinueElementsVisibility(false);
        }

        #region Functions

        /// <summary>
        /// Starts the policy fetch on a thread-pool task and returns without waiting for it.
        /// </summary>
        private void LoadHolidaysPolicy(long holidaysPolicyId)
        {
            Task.Run(async () =>
            {
                await LoadHolidaysPolicyAsync(holidaysPolicyId);
            });
        }

        /// <summary>
        /// Fetches the policy by id and, if one exists, copies it into the form on the main thread,
        /// because this runs off the UI thread. Stored values map to picker indexes as follows: the
        /// type id is used directly as the index, and month and day are 1-based, so MaxMonthValid 3
        /// selects index 2 (March). MaxValidDateIsCurrentYear true selects the first year item. If
        /// the fetch returns null, the form stays empty.
        /// </summary>
        private async Task LoadHolidaysPolicyAsync(long holidaysPolicyId)
        {
            _holidaysPolicy = await _gv.GetHolidaysBL().GetPolicyByIdAsync(holidaysPolicyId);

            if (_holidaysPolicy != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    this.EntryName.Text = _holidaysPolicy.Name;
                    this.EntryTotalDaysPerYear.Text = _holidaysPolicy.TotalDaysPerYear.ToString();
                    this.PickerHolidaysType.SelectedIndex = _holidaysPolicy.HolidaysTypeId;
                    this.PickerHolidaysValidityMonth.SelectedIndex = _holidaysPolicy.MaxMonthValid - 1;
                    this.PickerHolidaysValidityDay.SelectedIndex = _holidaysPolicy.MaxDayValid - 1;
                    this.PickerHolidaysValidityYear.SelectedIndex = _holidaysPolicy.MaxValidDateIsCurrentYear ? 0 : 1;
                    // Names come from _users, so this relies on the users having been loaded
                    // first. Initialize awaits LoadUsers before it calls this method.
                    this.EntryApprovers.Text = this.GetUsersNames(_holidaysPolicy.Approvers);
                    _approversTemp = _holidaysPolicy.Approvers;
                    this.EntryAssignedUsers.Text = this.GetUsersNames(_holidaysPolicy.AssignedUsers);
                    _assignedUsersTemp = _holidaysPolicy.AssignedUsers;
                });
            }
        }

        private void VerifyAfterLoad()
        {
            this.StackDelete.IsVisible = true;

            //Impedir que o tipo de policy seja alterado depois de ter respostas atreladas a ele
            //Para poder alterar, seria necessario fazer abono a todas que foram criadas
            this.PickerHolidaysType.IsEnabled = false;
        }

        /// <summary>
        /// Shows or hides the button and its label together.
        /// </summary>
        private void ChangeSaveAndContinueElementsVisibility(bool isVisible)
        {
            this.BtnSaveAndContinue.IsVisible = isVisible;
            this.LabelSaveAndContinue.IsVisible = isVisible;
        }

        /// <summary>
        /// Called from both constructors. As an async void method, it runs synchronously up to the
        /// first await and then returns to the constructor. The pickers are filled before any
        /// policy is loaded, so the indexes set by LoadHolidaysPolicyAsync refer to existing items.
        /// </summary>
        private async void Initialize(long holidaysPolicyId)
        {
            _gv = GlobalVariables.Instance;

            _somethingSaved = false;

            this.EntryName.Focus();

            this.LoadHolidaysTypes();

            this.LoadDaysAndMonths();

            this.LoadYearsType();

            await this.LoadUsers(useIndicator: true);

            // Only a positive id means edit mode: the stored policy is loaded, and the type picker
            // is locked with the delete panel shown.
            if (holidaysPolicyId > 0)
            {
                this.LoadHolidaysPolicy(holidaysPolicyId);
                this.VerifyAfterLoad();
            }
        }

        /// <summary>
        /// Joins the names of the given ids with ", ", in list order. Ids with no matching user are
        /// skipped, so ids 3, 7 and 9 with no user 7 give "name3, name9". The result is empty when
        /// _users is not loaded yet, and also when no id matches.
        /// </summary>
        private string GetUsersNames(List<long> users)
        {
            if (_users == null)
            {
                return "";
            }

            string result = "";

            foreach (long userId in users)
            {
                User user = _users.Where(f => f.Id == userId).FirstOrDefault();

                if (user != null)
                {
                    if (result == "")
                    {
                        result = user.Name;
                    }
                    else
                    {
                        result += ", " + user.Name;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The approvers entry acts as a button. Focusing it drops focus and opens the selection
        /// page with the current ids and the "Approver" role. Unfocusing lets a later tap raise
        /// Focused again.
        /// </summary>
        private void HandleApproversFocused(object sender, FocusEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                this.EntryApprovers.Unfocus();
            });

            HolidaysPoliciesSelectUsers page = new HolidaysPoliciesSelectUsers(_approversTemp, "Approver", _holidaysPolicy);
            // The chosen ids come back through this handler, which updates the entry text and the
            // temp list.
            page.UsersSelectModifiedEvent += ViewPage_ApproversSelectModifiedEvent;

            Navigation.PushAsync(page);
        }

        /// <summary>
        /// The same flow as the approvers entry, for assigned users with the "Assigned" role.
        /// </summary>
        private void HandleAssignedUsersFocused(object sender, FocusEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                this.EntryAssignedUsers.Unfocus();
            });

            HolidaysPoliciesSelectUsers page = new HolidaysPoliciesSelectUsers(_assignedUsersTemp, "Assigned", _holidaysPolicy);
            page.UsersSelectModifiedEvent += ViewPage_AssignedUsersSelectModifiedEvent;

            Navigation.PushAsync(page);
        }

        /// <summary>
        /// Takes the list returned by the selection page as the new approver selection and shows
        /// the matching names.
        /// </summary>
        private void ViewPage_ApproversSelectModifiedEvent(List<long> selectedApprovers)
        {
            this.EntryApprovers.Text = this.GetUsersNames(selectedApprovers);
            _approversTemp = selectedApprovers;
        }

        private void ViewPage_AssignedUsersSelectModifiedEvent(List<long> selectedAssignedUsers)
        {
            this.EntryAssignedUsers.Text = this.GetUsersNames(selectedAssignedUsers);
            _assignedUsersTemp = selectedAssignedUsers;
        }

        /// <summary>
        /// Validates the form as a single else-if chain, so only the first failing rule is reported
        /// per save attempt. When editing, the name may match the policy's own stored name but no
        /// other policy's name. When creating, it may match no existing name. Comparisons are exact
        /// string matches. Total days must parse as an integer from 1 to 365.
        /// </summary>
        private async Task<bool> CheckData()
        {
            bool ok = true;

            if (string.IsNullOrEmpty(this.EntryName.Text))
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_EnterPolicyName,
                    AppResources.Alert_Ok
                );
            }
            else if (_holidaysPolicy != null && _holidaysPolicy.Name != this.EntryName.Text &&
                     _holidayspolicies.FirstOrDefault(f => f.Name == this.EntryName.Text) != null)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_EnterPolicyNameDuplicate,
                    AppResources.Alert_Ok
                );
            }
            else if (_holidaysPolicy == null && _holidayspolicies.FirstOrDefault(f => f.Name == this.EntryName.Text) != null)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_EnterPolicyNameDuplicate,
                    AppResources.Alert_Ok
                );
            }
            else if (!int.TryParse(this.EntryTotalDaysPerYear.Text, out int totalDaysPerYear) || totalDaysPerYear <= 0)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_EnterTotalDaysPerYear,
                    AppResources.Alert_Ok
                );
            }
            else if (totalDaysPerYear > 365)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan,
                    AppResources.Alert_Ok
                );
            }
            else if (this.PickerHolidaysType.SelectedIndex == -1)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_PickerHolidaysType,
                    AppResources.Alert_Ok
                );
            }
            else if (this.PickerHolidaysValidityDay.SelectedIndex == -1)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_PickerHolidaysValidityDay,
                    AppResources.Alert_Ok
                );
            }
            else if (this.PickerHolidaysValidityMonth.SelectedIndex == -1)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_PickerHolidaysValidityMonth,
                    AppResources.Alert_Ok
                );
            }
            else if (this.PickerHolidaysValidityYear.SelectedIndex == -1)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_PickerHolidaysValidityYear,
                    AppResources.Alert_Ok
                );
            }
            else if (this.EntryApprovers.Text == "" || this.EntryApprovers.Text == null)
            {
                ok = false;

                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.HolidaysPoliciesPage_WithoutApprovers,
                    AppResources.Alert_Ok
                );
            }
            else if (this.PickerHolidaysValidityDay.SelectedIndex != -1 &&
               this.PickerHolidaysValidityMonth.SelectedIndex != -1)
            {
                int day = this.PickerHolidaysValidityDay.SelectedIndex + 1;
                int month = this.PickerHolidaysValidityMonth.SelectedIndex + 1;

                // February is capped at 28 whatever the year. Other months use the current year's
                // length: April (month 4) with day 31 fails because DaysInMonth gives 30.
                if (month == 2)
                {
                    //Se for fevereiro, nao é possivel escolher os dias 29, 30 e 31
                    if (day > 28)
                    {
                        ok = false;
                    }
                }
                else
                {
                    if (day > DateTime.DaysInMonth(DateTime.Now.Year, month))
                    {
                        ok = false;
                    }
                }

                if (!ok)
                {
                    await DisplayAlert(
                        AppResources.Alert_Warning,
                        AppResources.HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth,
                        AppResources.Alert_Ok
                    );
                }
            }

            return ok;
        }

        /// <summary>
        /// Asks the business layer to check the policy against existing user data and builds a
        /// warning text from the reply. Only one category is reported, in this priority: users over
        /// the maximum days, then users whose holiday type would change, then requests past the
        /// maximum date. Ids with no known user are left out. The method returns an empty string,
        /// which lets the save go ahead, when the check passes, when every list is empty, or when
        /// none of the ids match a loaded user.
        /// </summary>
        private async Task<string> CheckDataBeforeInsertEdit()
        {
            string error = "";

            HolidaysPolicyCheck result = await _gv.GetHolidaysBL().GetHolidaysPolicyCheckBeforeInsertUpdateAsync(_holidaysPolicy);

            if (!result.Result)
            {
                if (result.UserIdsExceedMaxDays.Count > 0)
                {
                    foreach (long userId in result.UserIdsExceedMaxDays)
                    {
                        User user = _users.Where(f => f.Id == userId).FirstOrDefault();

                        if (user != null)
                        {
                            if (error == "")
                            {
                                error = AppResources.HolidaysPoliciesPage_UserIdsExceedMaxDays + Environment.NewLine;
                                error += user.Name;
                            }
                            else
                            {
                                error += ", " + user.Name;
                            }
                        }
                    }
                }
                else if (result.UserIdsHolidayTypeChanges.Count > 0)
                {
                    foreach (long userId in result.UserIdsHolidayTypeChanges)
                    {
                        User user = _users.Where(f => f.Id == userId).FirstOrDefault();

                        if (user != null)
                        {
                            if (error == "")
                            {
                                error = AppResources.HolidaysPoliciesPage_UserIdsHolidayTypeChanges + Environment.NewLine;
                                error += user.Name;
                            }
                            else
                            {
                                error += ", " + user.Name;
                            }
                        }
                    }
                }
                else if (result.UserIdsRequestExceedMaxDate.Count > 0)
                {
                    foreach (long userId in result.UserIdsRequestExceedMaxDate)
                    {
                        User user = _users.Where(f => f.Id == userId).FirstOrDefault();

                        if (user != null)
                        {
                            if (error == "")
                            {
                                error = AppResources.HolidaysPoliciesPage_UserIdsRequestExceedMaxDate + Environment.NewLine;
                                error += user.Name;
                            }
                            else
                            {
                                error += ", " + user.Name;
                            }
                        }
                    }
                }
            }

            return error;
        }
                
        /// <summary>
        /// Reuses the loaded policy when editing or builds a new one, copies the form into it, then
        /// runs the server-side check. Id 0 means the policy has not been stored yet, so it is
        /// added; otherwise it is updated. On success the page raises the modified event and pops
        /// itself. Errors from the check, add or update are shown as their exception message.
        /// </summary>
        private async void HandleSave_Clicked(object sender, EventArgs e)
        {
            //Se algum dado for inválido, apenas retorna e não atualiza a policy
            if (!await this.CheckData())
            {
                return;
            }

            if (_holidaysPolicy == null)
            {
                _holidaysPolicy = new HolidaysPolicy();
            }

            _holidaysPolicy.Name = this.EntryName.Text;
            // The type id is stored as the picker index: index 0 is WorkingDay and index 1 is
            // CalendarDay, in the order LoadHolidaysTypes adds them.
            _holidaysPolicy.HolidaysTypeId = this.PickerHolidaysType.SelectedIndex;
            _holidaysPolicy.TotalDaysPerYear = Int32.Parse(this.EntryTotalDaysPerYear.Text);
            _holidaysPolicy.MaxMonthValid = this.PickerHolidaysValidityMonth.SelectedIndex + 1;
            _holidaysPolicy.MaxDayValid = this.PickerHolidaysValidityDay.SelectedIndex + 1;
            // Index 0 is the CurrentYear item, so true means the validity date falls in the
            // current year.
            _holidaysPolicy.MaxValidDateIsCurrentYear = (this.PickerHolidaysValidityYear.SelectedIndex == 0) ? true : false;
            _holidaysPolicy.Approvers = _approversTemp;
            _holidaysPolicy.AssignedUsers = _assignedUsersTemp;

            try
            {
                string error = await this.CheckDataBeforeInsertEdit();
                if (error != "")
                {
                    await DisplayAlert(
                        AppResources.Alert_Warning,
                        error,
                        AppResources.Alert_Ok
                    );

                    return;
                }

                //Ao criar
                if (_holidaysPolicy.Id == 0)
                {
                    await _gv.GetHolidaysBL().AddPolicyAsync(_holidaysPolicy);
                }
                else
                {
                    await _gv.GetHolidaysBL().UpdatePolicyAsync(_holidaysPolicy);
                }

                if (HolidaysPolicyModifiedEvent != null)
                {
                    HolidaysPolicyModifiedEvent(this, null);
                }

                Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Ok);
            }
        }

        //Essa não tem atualizar
        private async void HandleSaveAndContinue_Clicked(object sender, EventArgs e)
        {
            //Se algum dado for inválido, apenas retorna e não atualiza a policy
            if (!await this.CheckData())
            {
                return;
            }

            GlobalVariables gv = GlobalVariables.Instance;

            _holidaysPolicy = new HolidaysPolicy()
            {
                Name = this.EntryName.Text,
                HolidaysTypeId = this.PickerHolidaysType.SelectedIndex,
                TotalDaysPerYear = Int32.Parse(this.EntryTotalDaysPerYear.Text),
                MaxMonthValid = this.PickerHolidaysValidityMonth.SelectedIndex + 1,
                MaxDayValid = this.PickerHolidaysValidityDay.SelectedIndex + 1,
                MaxValidDateIsCurrentYear = (this.PickerHolidaysValidityYear.SelectedIndex == 0) ? true : false,
                Approvers = _approversTemp,
                AssignedUsers = _assignedUsersTemp
            };

            try
            {
                string error = await this.CheckDataBeforeInsertEdit();
                if (error != "")
                {
                    await DisplayAlert(
                        AppResources.Alert_Warning,
                        error,
                        AppResources.Alert_Ok
                    );

                    return;
                }

                await gv.GetHolidaysBL().AddPolicyAsync(_holidaysPolicy);
                // Appending to the shared list makes the just-saved name count as a duplicate on
                // the next entry.
                _holidayspolicies.Add(_holidaysPolicy);
                // Clearing the policy and the temp selections returns CheckData to create-mode
                // rules and starts the next policy with no approvers.
                _holidaysPolicy = null;

                this.EntryName.Text = "";
                this.EntryTotalDaysPerYear.Text = "";
                this.PickerHolidaysType.SelectedIndex = -1;
                this.PickerHolidaysValidityDay.SelectedIndex = -1;
                this.PickerHolidaysValidityMonth.SelectedIndex = -1;
                this.PickerHolidaysValidityYear.SelectedIndex = -1;
                this.EntryApprovers.Text = "";
                this.EntryAssignedUsers.Text = "";
                _approversTemp = null;
                _assignedUsersTemp = null;

                this.EntryName.Focus();

                // The caller is told only once, when the page disappears, instead of after every
                // insert.
                _somethingSaved = true;

                await DisplayAlert(
                    AppResources.Alert_Informative,
                    AppResources.HolidaysPoliciesPage_SaveSuccessfully,
                    AppResources.Alert_Ok
                );
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Ok);
            }
        }

        /// <summary>
        /// Deletes the policy after the user confirms. Failures are turned into a code so the alert
        /// is shown outside the catch blocks. The code is 1 for
        /// HolidaysPolicyCannotDeleteRequestsAssociatedException, 2 for any other exception, and 0
        /// after success, which shows no alert.
        /// </summary>
        private async void HandleDelete_Clicked(object sender, EventArgs e)
        {
            bool ok = await DisplayAlert(
                AppResources.Alert_Warning,
                AppResources.HolidaysPoliciesPage_AllInformationWillBeDeleted,
                AppResources.Proceed,
                AppResources.Cancel
            );

            if (ok)
            {
                int error = 0;

                try
                {
                    await _gv.GetHolidaysBL().DeletePolicyAsync(_holidaysPolicyId);

                    if (HolidaysPolicyModifiedEvent != null)
                    {
                        HolidaysPolicyModifiedEvent(this, null);
                    }

                    // The modified event is raised before the pop, so the caller can refresh its
                    // list.
                    Navigation.PopAsync();
                }
                catch (HolidaysPolicyCannotDeleteRequestsAssociatedException)
                {
                    error = 1;
                }
                catch
                {
                    error = 2;
                }

                // Each non-zero code picks its own warning text.
                switch (error)
                {
                    case 1:
                        {
                            await DisplayAlert(
                                AppResources.Alert_Warning,
                                AppResources.HolidaysPoliciesPage_IsNotEmpty,
                                AppResources.Ok
                            );
                        }
                        break;
                    case 2:
                        {
                            await DisplayAlert(
                                AppResources.Alert_Warning,
                                AppResources.HolidaysPoliciesPage_CannotDeleteRequestsAssociated,
                                AppResources.Ok
                            );
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sends a single modified event for any policies inserted by save-and-continue, then
        /// resets the flag so that a later disappearance does not notify again.
        /// </summary>
        protected override void OnDisappearing()
        {
            if (_somethingSaved)
            {
                if (HolidaysPolicyModifiedEvent != null)
                {
                    HolidaysPolicyModifiedEvent(this, null);
                }

                _somethingSaved = false;
            }

            base.OnDisappearing();
        }

        /// <summary>
        /// The order of these items fixes the meaning of HolidaysTypeId, because the id is the
        /// picker index.
        /// </summary>
        private void LoadHolidaysTypes()
        {
            this.PickerHolidaysType.Items.Add(EHolidaysType.WorkingDay.ToFriendlyString());
            this.PickerHolidaysType.Items.Add(EHolidaysType.CalendarDay.ToFriendlyString());
        }

        /// <summary>
        /// Day items 1 to 31 sit at index day-1, and months January to December at index month-1.
        /// Save and load depend on this mapping.
        /// </summary>
        private void LoadDaysAndMonths()
        {
            for (int i = 1; i < 32; i++)
            {
                this.PickerHolidaysValidityDay.Items.Add(i.ToString());
            }

            this.PickerHolidaysValidityMonth.Items.Add(EMonths.JANUARY.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.FEBRUARY.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.MARCH.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.APRIL.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.MAY.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.JUNE.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.JULY.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.AUGUST.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.SEPTEMBER.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.OCTOBER.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.NOVEMBER.ToFriendlyString());
            this.PickerHolidaysValidityMonth.Items.Add(EMonths.DECEMBER.ToFriendlyString());
        }

        /// <summary>
        /// Index 0 is the current year and index 1 the next year, matching
        /// MaxValidDateIsCurrentYear.
        /// </summary>
        private void LoadYearsType()
        {
            this.PickerHolidaysValidityYear.Items.Add(AppResources.CurrentYear);
            this.PickerHolidaysValidityYear.Items.Add(AppResources.NextYear);
        }

        /// <summary>
        /// Wraps the user fetch with the busy indicator when asked. The indicator changes are
        /// posted to the main thread because this may continue off it after the await.
        /// </summary>
        private async Task LoadUsers(bool useIndicator)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (useIndicator)
                {
                    this.IndicatorPanel.IsVisible = true;
                    this.indicator.IsRunning = true;
                }                
            });

            await LoadUsersAsync();

            Device.BeginInvokeOnMainThread(() =>
            {
                if (useIndicator)
                {
                    this.IndicatorPanel.IsVisible = false;
                    this.indicator.IsRunning = false;
                }                
            });
        }

        private async Task LoadUsersAsync()
        {
            _users = await _gv.GetUsersBL().GetAllAsync();
        }

        #endregion

        /// <summary>
        /// Logs a screen view with the page's type name each time the page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(this.GetType().Name, "holidayspolicies");
        }
    }
}

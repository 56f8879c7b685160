/*
 * Code-behind for a work-calendar editing page. The constructor takes the view model from the
 * service provider, or builds one, and gives it the calendar collection and the optional id. It
 * also passes delegates that let the view model focus the name entry, unfocus the year picker,
 * swap the shown calendar control and add a delete button. Save is on the toolbar from the start;
 * delete appears only when the view model asks for it.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkCalendarView : ContentPage
    {
        private WorkCalendarViewModel viewModel;

        public WorkCalendarView(System.Collections.ObjectModel.ObservableCollection<Models.WorkCalendar> workCalendars, long? workCalendarId = null)
        {
            InitializeComponent();
            // Falls back to a view model built with null dependencies when no provider or
            // registration exists.
            viewModel = Startup.ServiceProvider?.GetService<WorkCalendarViewModel>() ?? new WorkCalendarViewModel(null, null, null);
            viewModel.WorkCalendars = workCalendars; // Asigna la colección de WorkCalendars al ViewModel
            viewModel.WorkCalendarId = workCalendarId; // Asigna el identificador del WorkCalendar al ViewModel
            viewModel.NameFocus = () => EntryName.Focus();
            viewModel.YearUnfocus = () => PickerYear.Unfocus();
            viewModel.AddCalendarControl = (calendar) => AddCalendarControl(calendar);
            viewModel.ShowDeleteToolbar = () => ShowDelete();
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveCommand,
                Priority = 1,
            });
        }

        /// <summary>
        /// Nothing checks for an existing delete button, so each call adds another; priority 0
        /// orders it before save.
        /// </summary>
        private void ShowDelete()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_trash.png",
                Command = viewModel.DeleteCommand,
                Priority = 0,
            });
        }

        private void AddCalendarControl(ChronosCalendar calendar)
        {
            // Clearing first keeps at most one calendar control in the container.
            CalendarContainer.Children.Clear();
            CalendarContainer.Children.Add(calendar);
        }

        private void SwitchWeekendAsNoWorkingDay_StateChanged(object sender, SwitchStateChangedEventArgs e)
        {
            viewModel.WeekendAsNoWorkingDayCommand.Execute(e.NewValue);
        }

    }
}

/*
 * Shows a user's time records for a date range. The constructor resolves a view model, passes it
 * the page's navigation, the filters and a callback, and binds it. The view model later hands a
 * built timeline grid back through that callback.
 */
using System;
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class TimeRecordListDetailView : ContentPage
    {
        private TimeRecordListDetailViewModel viewModel;

        public TimeRecordListDetailView(long userId, DateTime startDateTime, DateTime endDateTime, long? workDayId = null)
        {
            InitializeComponent();

            // Falls back to a view model with null dependencies when there is no service provider
            // or it returns nothing.
            viewModel = Startup.ServiceProvider?.GetService<TimeRecordListDetailViewModel>() ?? new TimeRecordListDetailViewModel(null,null,null,null);
            viewModel.Navigation = Navigation;

            viewModel.UserId = userId;
            viewModel.FilterStartDate = startDateTime;
            viewModel.FilterEndDate = endDateTime;
            viewModel.WorkdayId = workDayId;
            viewModel.PopulateTimeLine = (timeLine) => PopulateTimeLine(timeLine);

            BindingContext = viewModel;

            // The edit toolbar button is added only when a workday id is given.
            if (workDayId != null)
                InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_edit.png",
                Command = viewModel.EditCommand,
                Priority = 0
            });
        }

        private void PopulateTimeLine(Grid timeLine)
        {
            // Clearing first keeps just the latest timeline on screen.
            StackTimeLine.Children.Clear();
            StackTimeLine.Children.Add(timeLine);
        }

    }
}

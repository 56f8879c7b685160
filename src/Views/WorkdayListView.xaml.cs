/*
 * Code-behind for a workday list page: the constructor resolves the view model from the service
 * provider, falling back to one built with null arguments, gives it navigation plus a callback
 * that removes this page, binds it, and adds add and filter toolbar buttons bound to its commands.
 * Tapping a cell turns its frame border green and resets the previously tapped one to orange.
 */
using RalleLia.Components;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;
using RalleLia.Styles;
using RalleLia.Converters;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkdayListView : ContentPage
    {
        WorkdayListViewModel viewModel;
        /// <summary>
        /// Last highlighted cell, kept so the next tap can restore its border; null before any tap.
        /// </summary>
        private ViewCell lastCell;

        public WorkdayListView()
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService(typeof(WorkdayListViewModel)) as WorkdayListViewModel ??
                        new WorkdayListViewModel(null, null, null, null);

            viewModel.Navigation = Navigation;
            viewModel.CloseThisPage = () =>
            {
                this.Navigation.RemovePage(this);
            };
            BindingContext = viewModel;

            InitializeToolBar();
        }

        void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_add.png",
                Command = viewModel.AddCommand,
                Priority = 0
            });

            ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_search.png",
                Command = viewModel.FilterCommand,
                Priority = 1
            });
        }

        void ViewCell_Tapped(object sender, System.EventArgs e)
        {
            ViewCell view = (ViewCell)sender;
          
            // Each cell's View must be a Frame for these casts to succeed.
            if (lastCell != null)
                ((Frame)lastCell.View).BorderColor = RentariaColors.Orange;
            if (view != null)
            {
                ((Frame)view.View).BorderColor = Color.Green;
                lastCell = view;
            }
        }
    }
}

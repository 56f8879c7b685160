/*
 * Code-behind for a carousel page whose paging and sizing go through a view model. Either
 * constructor resolves the view model from the service provider, or builds one with null arguments
 * when none is available. It then hands the view model this page's navigation and page-turn
 * callbacks and binds it as the page's context. Each size change sends the current height and
 * width to the view model's size command.
 */
using RalleLia.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views;

[XamlFilePath("Views\\Subscriptions\\PremiumInfoView.xaml")]
public partial class PremiumInfoView : CarouselPage
{
    private PremiumInfoViewModel viewModel;

    public PremiumInfoView(bool showReturnButton)
    {
        this.InitializeComponent();

        this.viewModel = Startup.ServiceProvider?.GetService<PremiumInfoViewModel>() ?? new PremiumInfoViewModel(null, null);
        this.viewModel.Navigation = this.Navigation;
        this.viewModel.ShowReturnButton = showReturnButton;
        this.viewModel.NextPage = () => this.NextPage();
        this.viewModel.PreviousPage = () => this.PreviousPage();
        this.BindingContext = this.viewModel;
        this.SizeChanged += this.OnSizeChanged;
    }

    public PremiumInfoView()
    {
        this.InitializeComponent();

        this.viewModel = Startup.ServiceProvider?.GetService<PremiumInfoViewModel>() ?? new PremiumInfoViewModel(null, null);
        this.viewModel.Navigation = this.Navigation;
        this.viewModel.ShowReturnButton = true;
        this.viewModel.NextPage = () => this.NextPage();
        this.viewModel.PreviousPage = () => this.PreviousPage();
        this.BindingContext = this.viewModel;
        this.SizeChanged += this.OnSizeChanged;
    }

    private void NextPage()
    {
        int index = this.Children.IndexOf(this.CurrentPage);
        // Does nothing when the current page is last or not found; with three children, index 2
        // stays put.
        if (index >= 0 && index < this.Children.Count - 1)
        {
            this.CurrentPage = this.Children[index + 1];
        }
    }

    private void PreviousPage()
    {
        int index = this.Children.IndexOf(this.CurrentPage);
        // The first page, at index 0, has no previous page, so it stays current.
        if (index > 0 && index < this.Children.Count)
        {
            this.CurrentPage = this.Children[index - 1];
        }
    }

    private void OnSizeChanged(object sender, EventArgs e)
    {
        // The view model's command receives the size under the keys "height" and "width".
        var param = new Dictionary<string, double> { { "height", this.Height }, { "width", this.Width } };
        this.viewModel.SizeChangedCommand.Execute(param);
    }
}

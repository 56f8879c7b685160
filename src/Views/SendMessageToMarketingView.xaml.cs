/*
 * Sets up a page bound to a message-sending view model, taken from the service provider or created
 * directly, and adds a toolbar button that runs its send command.
 */
using RalleLia.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class SendMessageToMarketingView : ContentPage
    {
        private readonly SendMessageToMarketingViewModel viewModel;

        public SendMessageToMarketingView()
        {
            InitializeComponent();

            // When the provider is absent or returns null, a view model is built with null
            // dependencies instead.
            viewModel = Startup.ServiceProvider?.GetService<SendMessageToMarketingViewModel>() ?? new SendMessageToMarketingViewModel(null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;

            // Must run after the view model is assigned, because the toolbar item reads its
            // command.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SendMessageCommand,
                Priority = 0
            });
        }
    }
}

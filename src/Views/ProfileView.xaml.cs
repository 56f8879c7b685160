/*
 * Code-behind for a profile page: it gets a view model, gives it the page's navigation, binds it,
 * then adds a toolbar button that runs its save command.
 */
using RalleLia.Behaviors;
using RalleLia.i18n;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Syncfusion.XForms.AvatarView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileView : ContentPage
    {
        private ProfileViewModel viewModel;

        public ProfileView()
        {
            InitializeComponent();
            // With no service provider, or none resolved, a view model is built directly with four
            // null arguments.
            viewModel = Startup.ServiceProvider?.GetService<ProfileViewModel>() ?? new ProfileViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
            // Must follow the viewModel assignment, since the toolbar item reads its
            // SaveProfileCommand.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveProfileCommand,
                Priority = 0
            });
        }
    }
}

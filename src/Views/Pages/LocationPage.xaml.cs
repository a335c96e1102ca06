/*
 * The selected owner's last known address and its time, loaded each time the page appears.
 */
namespace SeltaVik.Views.Pages {
    using SeltaVik.ViewModels;
    using SeltaVik.Views.Controls;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationPage : ContentPage {

        readonly DashboardPageViewModel viewModel = new DashboardPageViewModel();

        public LocationPage() {
            InitializeComponent();
            BindingContext = viewModel;
        }

        protected override async void OnAppearing() {
            base.OnAppearing();
            await viewModel.LoadLocationAsync();
            // With no location known, the model's own text for an unknown address shows.
            addressLabel.Text = (viewModel.Location ?? new UsersLastLocation()).Address;
        }
    }
}

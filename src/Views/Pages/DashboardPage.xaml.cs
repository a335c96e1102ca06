/*
 * The Alerts tab: the selected owner's recent events and a map of the last known location, both
 * loaded each time the page appears. The map is rebuilt through CreateMap, which stops the old
 * map's check loop; the loop also stops when the page disappears.
 */
namespace SeltaVik.Views.Pages {
    using Plugin.Connectivity;
    using SeltaVik.Modules;
    using SeltaVik.ViewModels;
    using SeltaVik.Views.Controls;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ContentPage {

        readonly DashboardPageViewModel viewModel = new DashboardPageViewModel();
        CustomMap map;

        public DashboardPage() {
            InitializeComponent();
            BindingContext = viewModel;
        }

        protected override async void OnAppearing() {
            base.OnAppearing();
            await viewModel.LoadEventsAsync();
            await viewModel.LoadLocationAsync();
            CreateMap(viewModel.Location, CrossConnectivity.Current.IsConnected);
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            map?.Cancel();
        }

        public void CreateMap(UsersLastLocation location, bool connected) {
            map?.Cancel();
            map = new CustomMap(viewModel, this, location);
            mapHolder.Content = map;
        }

        void OnLogoutClicked(object sender, EventArgs e) {
            DependencyService.Get<IFirebase>().Logout();
            App.Logout();
            Application.Current.MainPage = new LoginPage();
        }
    }
}

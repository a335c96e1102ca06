/*
 * Lists the caregiver's owners; picking one makes it the selected owner and opens the main page.
 */
namespace SeltaVik.Views.Pages {
    using SeltaVik.Models.Auth;
    using SeltaVik.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OwnerSelectionPage : ContentPage {

        public OwnerSelectionPage() {
            InitializeComponent();
            var viewModel = new OwnerSelectionPageViewModel(App.Owners);
            BindingContext = viewModel;
            // OwnerList is a field, which a binding cannot read.
            ownerList.ItemsSource = viewModel.OwnerList;
        }

        void OnOwnerSelected(object sender, SelectedItemChangedEventArgs e) {
            if (e.SelectedItem is DisplayUser owner) {
                SeltaVikBaseViewModel.SelectedOwner = owner;
                App.ShowMainPage();
            }
        }
    }
}

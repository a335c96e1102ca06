/*
 * The main menu page. Picking a menu item puts a new page of that item's type, wrapped in the
 * navigation page, into the detail area and closes the menu pane unless it is split view.
 */
namespace SeltaVik.Views.Pages {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailsMainPage : MasterDetailPage {

        public MasterDetailsMainPage() {
            InitializeComponent();

            masterPage.ListView.ItemSelected += OnItemSelected;
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e) {
            if (e.SelectedItem is MasterPageItem item) {
                // A fresh page is built on every selection through its parameterless constructor,
                // and the cast requires TargetType to be a Page.
                Detail = new CalveTorNavigationPage((Page)System.Activator.CreateInstance(item.TargetType));
                // In split view the menu pane stays, and Forms throws on closing it.
                if (((IFlyoutPageController)this).CanChangeIsPresented) {
                    IsPresented = false;
                }
            }
        }
    }
}

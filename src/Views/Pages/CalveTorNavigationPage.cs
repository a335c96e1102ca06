/*
 * The navigation page that wraps each main page, with a root given to its constructor.
 */
using Xamarin.Forms;

namespace SeltaVik.Views.Pages {

    public class CalveTorNavigationPage : NavigationPage {

        public CalveTorNavigationPage(Page root) : base(root) {
        }
    }
}

/*
 * A TabbedPage that adds nothing beyond the base constructor.
 */
using Xamarin.Forms;

namespace SeltaVik.Views.Pages {

    public class CustomTabbedPage : TabbedPage {

        public CustomTabbedPage() : base() {
        }
    }
}

/*
 * Declares the handler signature and an empty argument type for navigation-item selection events.
 */
using Xamarin.Forms;

namespace SeltaVik
{
    public delegate void NavigationItemSelectedEventHandler(object sender, NavigationItemSelectedEventArgs e);

    public class NavigationItemSelectedEventArgs : System.EventArgs
    {
    }
}

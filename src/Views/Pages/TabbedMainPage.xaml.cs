/*
 * Tabbed main page built from compiled XAML; each tab switch finds the selected tab's position
 * among its children.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SeltaVik.Views.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedMainPage : TabbedPage
    {
        public TabbedMainPage()
        {
            // Loads the XAML-defined tabs before the tab-switch handler is attached.
            InitializeComponent();
            CurrentPageChanged += (sender, e) =>
            {
                var i = this.Children.IndexOf(this.CurrentPage);
            };
        }
    }
}

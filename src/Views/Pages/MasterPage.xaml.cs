/*
 * The menu of the split view: one item per main page.
 */
namespace SeltaVik.Views.Pages {
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : ContentPage {

        /// <summary>
        /// Exposes the list view named in the XAML outside this page, since that generated field is
        /// private to the page.
        /// </summary>
        public ListView ListView => listView;

        public MasterPage() {
            InitializeComponent();
            // Each item pairs a menu title with the type of the page it stands for, and this order
            // is the order of the menu rows.
            listView.ItemsSource = new List<MasterPageItem> {
                new MasterPageItem { Title = "Alerts", TargetType = typeof(DashboardPage) },
                new MasterPageItem { Title = "Location", TargetType = typeof(LocationPage) },
                new MasterPageItem { Title = "Medicine", TargetType = typeof(MedicinePage) }
            };
        }
    }

    public class MasterPageItem {
        public string Title { get; set; }
        public Type TargetType { get; set; }
    }
}

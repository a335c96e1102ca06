/*
 * Holds app-wide static state: the token, the service URLs, the signed-in user, the owner list and
 * the screen metrics. The constructor resets the app to the production environment, initializes
 * the base view model and shows the login page. OnStart starts App Center analytics and crash
 * reporting, then calls OnResume to subscribe to connectivity changes. The registered flag keeps
 * that subscription single until OnSleep removes it. ScreenWidth drives SemanticDeviceSize, which
 * ShowMainPage uses to pick a layout.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;

using SeltaVik.ViewModels;
using SeltaVik.Models.Auth;
using System.Net.Http.Headers;
using SeltaVik.Views.Pages;
using Plugin.Connectivity;
using Xamarin.Forms.PlatformConfiguration;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace SeltaVik
{
	public partial class App : Application
    {
        public static INavigation Navigation;

        public static string Token;
        public static string API_URL = "https://api.service-host.example/api";
        public static string DASHBOARD_URL = "https://dashboard.service-host.example/dashboard";

        public static bool UseQAEnv { get; set; }
        public static string Env
        {
            get 
            {
                if (!UseQAEnv) return "prod";
                return "qa";
            }
        }

        public static DisplayUser User;

		public static ObservableCollection<DisplayUser> Owners = new ObservableCollection<DisplayUser>();

        public static bool IsOwner = false;

		public App ()
		{
            InitializeComponent();
            // Each launch starts in production, so OnStart chooses the production App Center keys
            // unless UseQAEnv is changed before OnStart runs.
            UseQAEnv = false;  

            SeltaVikBaseViewModel.Init(false);

            MainPage = new LoginPage();
            
		}

        public static int ScreenWidth;
        public static int ScreenHeight;
        public static int PixelDensity;

        /// <summary>
        /// Each threshold is an inclusive upper bound on ScreenWidth: 320 gives small, 640 gives
        /// medium, 700 gives large and 800 gives xlarge. While ScreenWidth is still 0, the result
        /// is small.
        /// </summary>
        public static Constants.DeviceSize SemanticDeviceSize()
        {
            if (ScreenWidth <= 320)
            {
                return Constants.DeviceSize.small;
            }
            else if (ScreenWidth <= 640)
            {
                return Constants.DeviceSize.medium;
            }
            else if (ScreenWidth <= 768)
            {
                return Constants.DeviceSize.large;
            }
            else
            {
                return Constants.DeviceSize.xlarge;
            }
        }

        protected override void OnStart()
        {
            
            var android_key = UseQAEnv?"ANDROID_QA_APP_SECRET":"ANDROID_PROD_APP_SECRET";
            var ios_key = UseQAEnv ? "IOS_QA_APP_SECRET" : "IOS_PROD_APP_SECRET";
            // Combines both platform entries into one string, such as
            // "android=ANDROID_PROD_APP_SECRET;ios=IOS_PROD_APP_SECRET;".
            AppCenter.Start($"android={android_key};" + $"ios={ios_key};",
                   typeof(Analytics), typeof(Crashes));

            // Registers the connectivity handler on first launch as well as after returning from
            // sleep.
            this.OnResume();
        }

        /// <summary>
        /// Records whether ConnectivityChanged is subscribed, so the handler is never added twice
        /// and is only removed when present.
        /// </summary>
        bool registered = false;

        public void SecondOnResume()
        {
           OnResume();
        }

        protected override void OnResume()
        {
			
            if (registered) return;

            registered = true;
            CrossConnectivity.Current.ConnectivityChanged += ConnectivityChanged;
        }

        protected override void OnSleep()
        {
            if (!registered) return;
            registered = false;
			
            CrossConnectivity.Current.ConnectivityChanged -= ConnectivityChanged;
        }

        protected async void ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            if (!e.IsConnected)
            {

                // If there is no MainPage, alert stays null and nothing is awaited. Regaining a
                // connection shows no alert.
                var alert = Application.Current?.MainPage?.DisplayAlert("Offline", "Uh Oh, It looks like you have gone offline. Please check your internet connection to get the latest data and enable syncing data.", "OK");
                if (alert != null)
                {
                    await alert;
                }
            }
        }

        /// <summary>
        /// Opens the main page for the selected owner: the split view on an xlarge screen, else
        /// the tabs.
        /// </summary>
        internal static void ShowMainPage()
        {
            // The cast gives both branches of the conditional a common Page type.
            Current.MainPage = SemanticDeviceSize() == Constants.DeviceSize.xlarge ? (Page)new MasterDetailsMainPage() : new TabbedMainPage();
        }

        internal static void Logout()
        {
            User = null;
            // Assigns a new empty collection rather than clearing the old one, so anything holding
            // the old reference still sees its items.
            Owners = new ObservableCollection<DisplayUser>();
        }
    }
}

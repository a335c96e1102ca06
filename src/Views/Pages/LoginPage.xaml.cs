/*
 * Signs a user in. A failed sign-in shows an alert and stays; otherwise the user, whether the user
 * owns a device, and the owners the user looks after are kept on App. An owner, or a caregiver with
 * one owner, goes straight to the main page; a caregiver with several picks one first.
 */
namespace SeltaVik.Views.Pages {
    using SeltaVik.Models.Auth;
    using SeltaVik.Services;
    using SeltaVik.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage {

        readonly SeltaVikBaseViewModel viewModel = new SeltaVikBaseViewModel();

        public LoginPage() {
            InitializeComponent();
            BindingContext = viewModel;
        }

        async void OnLoginClicked(object sender, EventArgs e) {
            var authService = new AuthService();
            viewModel.IsBusy = true;
            var user = (await authService.LoginAsync(emailEntry.Text, passwordEntry.Text))?.FirstOrDefault();
            if (user == null) {
                viewModel.IsBusy = false;
                await DisplayAlert("Sign In Failed", "Please check your email and password and try again.", "OK");
                return;
            }

            var devices = await authService.GetDeviceIdByUserAsync(user.UserId);
            var owners = await authService.GetOwnerInformationAsync(user.UserId) ?? new List<Owner>();
            App.User = new DisplayUser {
                DisplayName = $"{user.FirstName} {user.LastName}",
                FirstName = user.FirstName,
                UserId = user.UserId,
                DeviceId = devices?.FirstOrDefault()?.DeviceId
            };
            App.IsOwner = !string.IsNullOrEmpty(App.User.DeviceId);
            foreach (var owner in owners) {
                App.Owners.Add(new DisplayUser {
                    DisplayName = $"{owner.FirstName} {owner.LastName}",
                    FirstName = owner.FirstName,
                    UserId = owner.UserId,
                    DeviceId = owner.DeviceId
                });
            }
            viewModel.IsBusy = false;

            if (App.IsOwner || App.Owners.Count == 1) {
                SeltaVikBaseViewModel.SelectedOwner = App.IsOwner ? App.User : App.Owners[0];
                App.ShowMainPage();
            } else {
                Application.Current.MainPage = new OwnerSelectionPage();
            }
        }
    }
}

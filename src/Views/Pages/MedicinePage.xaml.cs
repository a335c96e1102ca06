/*
 * The selected owner's daily medicine reminders, one row each, and a last row for a new one. The
 * rows add, edit and delete through their own buttons; the list reloads each time the page appears.
 */
namespace SeltaVik.Views.Pages {
    using SeltaVik.Services;
    using SeltaVik.ViewModels;
    using SeltaVik.Views.Layouts;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicinePage : ContentPage {

        readonly SeltaVikBaseViewModel viewModel = new SeltaVikBaseViewModel();

        public MedicinePage() {
            InitializeComponent();
            BindingContext = viewModel;
        }

        protected override async void OnAppearing() {
            base.OnAppearing();
            var ownerUserId = SeltaVikBaseViewModel.SelectedOwner.UserId;
            viewModel.IsBusy = true;
            var reminders = await MedicineService.GetCurrentMedicineRemindersAsync(ownerUserId) ?? new List<MedicineReminder>();
            var newReminder = new MedicineReminder();
            newReminder.Clear();
            reminders.Add(newReminder);

            reminderList.Children.Clear();
            foreach (var reminder in reminders) {
                reminderList.Children.Add(new MedicineReminderLayout(reminder, ownerUserId));
            }
            viewModel.IsBusy = false;
        }
    }
}

/*
 * Shows one medicine reminder as a row of three equal columns: a time shown as a label or a
 * picker, an edit/save button and a delete button. Both buttons share the view model's EditMode
 * and DeleteMode flags, which the bindings use to swap the label and picker and to change button
 * text and colour. The edit button confirms a pending delete or saves an edit through the view
 * model, and it reports failures through alerts on the app's main page.
 */
using SeltaVik.Services;
using SeltaVik.ViewModels;
using System;
using Xamarin.Forms;

namespace SeltaVik.Views.Layouts {

    public class MedicineReminderLayout : StackLayout {
        /// <summary>
        /// Used both as the BindingContext and directly by the click handlers, so both always see
        /// the same state.
        /// </summary>
        public MedicineReminderViewModel medicineReminderViewModel;

        private readonly string _ownerUserId;

        /// <summary>
        /// These colour resources are read when the row is built, so both keys must exist in the
        /// application resources by then.
        /// </summary>
        readonly Color _alertButtonColor = (Color)Application.Current.Resources["alertButtonColor"];
        readonly Color _normalButtonColor = (Color)Application.Current.Resources["normalButtonColor"];

        public MedicineReminderLayout(MedicineReminder reminderValue, string ownerUserId) {

            BindingContext = medicineReminderViewModel = new MedicineReminderViewModel();
            medicineReminderViewModel.CurrentReminder = reminderValue;

            Init();

            // This is assigned after Init, but it is only read inside the edit button's click
            // handler, so it is set before any click can use it.
            _ownerUserId = ownerUserId;
        }

        private void Init() {
            Padding = new Thickness(10, 0, 10, 0);

            Grid g = new Grid() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            Label timeLbl = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, FontSize = 16.0, FontAttributes = FontAttributes.Bold };
            // The label and the picker below both go in cell (0,0); the opposite EditMode bindings
            // mean only one of them is visible at a time.
            timeLbl.SetBinding(Label.TextProperty, "Time", converter: new TimeToReminderConverter());
            timeLbl.SetBinding(IsVisibleProperty, "EditMode", converter: new ReverseBooleanConverter());
            g.Children.Add(timeLbl, 0, 0);

            TimePicker timePicker = new TimePicker { HorizontalOptions = LayoutOptions.CenterAndExpand };
            g.Children.Add(timePicker, 0, 0);
            timePicker.SetBinding(IsVisibleProperty, "EditMode");

            Button editButton = new Button { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Text = "Edit", BackgroundColor = _normalButtonColor, CornerRadius = 8, TextColor = Color.White };
            editButton.SetBinding(Button.TextProperty, "EditButtonText");
            editButton.Clicked += delegate {
                // While DeleteMode is on, the edit button acts as the delete confirmation rather
                // than as an edit.
                if (medicineReminderViewModel.DeleteMode) {
                    medicineReminderViewModel.DeleteReminder(() => {
                        // On success, Time is reset to DateTime.MinValue, which
                        // GenerateDateTimeFromTime also uses to mean there is no time, and both
                        // modes are cleared.
                        medicineReminderViewModel.Time = DateTime.MinValue;
                        medicineReminderViewModel.DeleteMode = false;
                        medicineReminderViewModel.EditMode = false;
                        DisplayAlert("Reminder Removed", "Your reminder has successfully been removed", "Ok");
                        return true;
                    }, () => {
                        DisplayAlert("Remove Failed", "There was a problem removing your reminder, please try again", "Ok");
                        return true;
                    });
                } else {
                    // The first press enters edit mode and fills the picker with the stored time
                    // of day. The second press saves the picker value and sends it to
                    // UpdateReminder.
                    if (!medicineReminderViewModel.EditMode) {
                        medicineReminderViewModel.EditMode = true;
                        timePicker.Time = medicineReminderViewModel.Time.TimeOfDay;
                        timePicker.Focus();
                    } else {
                        medicineReminderViewModel.Time = GenerateDateTimeFromTime(timePicker.Time);
                        // Edit mode is left before the update result arrives, so the new time
                        // shows at once. A failed update only shows an alert and does not restore
                        // the old time.
                        medicineReminderViewModel.EditMode = false;
                        medicineReminderViewModel.UpdateReminder(_ownerUserId, () => { return true; }, () => {
                            DisplayAlert("Failed to Update", "There was a problem updating your reminder, please try again", "Ok");
                            return true;
                        });
                    }
                }
            };
            g.Children.Add(editButton, 1, 0);

            Button deleteButton = new Button { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Text = "Del", BackgroundColor = _alertButtonColor, CornerRadius = 8, TextColor = Color.White };
            // Pressing delete goes through three cases: it cancels a pending delete, or cancels an
            // edit without saving, or else arms delete mode so that the edit button becomes the
            // confirm.
            deleteButton.Clicked += delegate {
                if (medicineReminderViewModel.DeleteMode) {
                    medicineReminderViewModel.DeleteMode = false;
                } else if (medicineReminderViewModel.EditMode) {
                    medicineReminderViewModel.EditMode = false;
                } else {
                    medicineReminderViewModel.DeleteMode = true;
                }
            };
            deleteButton.SetBinding(Button.TextProperty, "DeleteButtonText");
            deleteButton.SetBinding(BackgroundColorProperty, "DeleteButtonColor");
            // The delete button is hidden while the reminder IsNew.
            deleteButton.SetBinding(IsVisibleProperty, "IsNew", converter: new ReverseBooleanConverter());
            g.Children.Add(deleteButton, 2, 0);

            Children.Add(g);
        }

        /// <summary>
        /// Puts the time of day on today's local date and drops milliseconds. For example, 08:30:15
        /// becomes today at 08:30:15. TimeSpan.MinValue maps to DateTime.MinValue.
        /// </summary>
        public static DateTime GenerateDateTimeFromTime(TimeSpan time) {
            if (time == TimeSpan.MinValue) {
                return DateTime.MinValue;
            }

            DateTime n = DateTime.Now;
            return new DateTime(n.Year, n.Month, n.Day, time.Hours, time.Minutes, time.Seconds);
        }

        public void DisplayAlert(String title, String message, String cancelButton) {
            // The alert's Task is not awaited, so the caller continues before the user dismisses
            // it.
            Application.Current.MainPage.DisplayAlert(title, message, cancelButton);
        }
    }
}

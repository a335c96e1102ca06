/*
 * Edits one medicine reminder. Time holds its daily time, and reading CurrentReminder copies that
 * time back into the reminder, so every read also stores the edit. Edit and delete modes only
 * switch the button texts and colors. CurrentReminder must be set before use, since its getter
 * dereferences the stored reminder.
 */
using SeltaVik.Services;
using SeltaVik.Views.Layouts;
using System;
using System.Linq;
using Xamarin.Forms;

namespace SeltaVik.ViewModels {
	public class MedicineReminderViewModel : SeltaVikBaseViewModel {

        private MedicineReminder _currentReminder;
        private DateTime _time;
        private bool _deleteMode;
        public bool _editMode;
        public string _editButtonText;
		private Color _editButtonColor;
		public string _deleteButtonText;
        private Color _deleteButtonColor;

        /// <summary>
        /// Both resource keys must exist in the application's resources, or the indexer throws
        /// KeyNotFoundException when the view model is created.
        /// </summary>
        readonly Color _editColor = (Color)Xamarin.Forms.Application.Current.Resources["normalButtonColor"];
        readonly Color _confirmColor = Color.Green;

        public MedicineReminderViewModel() {
            EditButtonColor = _editColor;
            DeleteButtonColor = (Color)Xamarin.Forms.Application.Current.Resources["alertButtonColor"];
            EditButtonText = "Edit";
            DeleteButtonText = "Delete";
        }

		public MedicineReminder CurrentReminder {
            get {
                _currentReminder.dailyTimeEntry = Time.TimeOfDay;
                return _currentReminder;
            }
            set {
                _currentReminder = value;
                // The stored time of day becomes a full DateTime for Time, and the getter above
                // keeps only its TimeOfDay.
                Time = MedicineReminderLayout.GenerateDateTimeFromTime(value.dailyTimeEntry);
            } 
		}

        public bool IsNew {
            get {
                // This flag tests Time against DateTime.MinValue, while UpdateReminder and
                // DeleteReminder decide by the reminder's own IsNew.
                return this.Time == DateTime.MinValue;
            }
        }

        public DateTime Time {
			get {
				return _time;
			}
			set {
				SetProperty(ref _time, value);
				OnPropertyChanged("IsNew");
			}
		}

		public bool DeleteMode {
			get {
				return _deleteMode;
			}
			set {
				SetProperty(ref _deleteMode, value);
				// Delete and edit modes write the same button properties, so whichever setter ran
				// last decides what the buttons show.
				if (_deleteMode) {
					EditButtonColor = _confirmColor;
					EditButtonText = "Confirm";
					DeleteButtonText = "Cancel";
				} else {
					EditButtonColor = _editColor;
					EditButtonText = "Edit";
					DeleteButtonText = "Delete";
				}
			}
		}

		public bool EditMode {
			get {
				return _editMode;
			}
			set {
				SetProperty(ref _editMode, value);
				if (_editMode) {
                    EditButtonColor = _confirmColor;
					EditButtonText = "Confirm";
					DeleteButtonText = "Cancel";
                } else {
					EditButtonColor = _editColor;
					EditButtonText = "Edit";
					DeleteButtonText = "Delete";
				}
			}
		}

		public string EditButtonText {
			get {
				return _editButtonText;
			}
			set {
				SetProperty(ref _editButtonText, value);
			}
		}

		public Color EditButtonColor {
			get {
                return _editButtonColor;
			}
			set {
				SetProperty(ref _editButtonColor, value);
			}
		}

		public string DeleteButtonText {
			get {
				return _deleteButtonText;
			}
			set {
				SetProperty(ref _deleteButtonText, value);
			}
		}

        public Color DeleteButtonColor {
			get {
                return _deleteButtonColor;
			}
			set {
				SetProperty(ref _deleteButtonColor, value);
			}
		}

		public async void UpdateReminder(string ownerUserId, Func<bool> success = null, Func<bool> failed = null) {
			var isNew = CurrentReminder.IsNew;
			var result = isNew ?
				await MedicineService.AddReminderAsync(CurrentReminder, ownerUserId) :
				await MedicineService.UpdateReminderAsync(CurrentReminder);
			// For a new reminder, the first returned item is stored as its id along with the
			// owner. For an existing reminder, success requires the first item to equal the
			// current id. Null or empty results call failed.
			if (result != null && result.Any()) {
				var resultItem = result.First();
				if (isNew) {
					CurrentReminder.medicineManagementId = resultItem;
					CurrentReminder.ownerUserId = ownerUserId;
					success?.Invoke();
				} else if (resultItem == CurrentReminder.medicineManagementId) {
					success?.Invoke();
				} else {
					failed?.Invoke();
				}
			} else {
				failed?.Invoke();
			}
		}

		public async void DeleteReminder(Func<bool> callback = null, Func<bool> failed = null) {
			// A reminder that was never saved is left alone, and neither callback runs.
			if (CurrentReminder.IsNew) { return; }
			var results = await MedicineService.DeleteReminderAsync(CurrentReminder);
			// Success needs a "success" key in the returned dictionary, and the reminder is
			// cleared before the callback runs.
			if (results != null && results.ContainsKey("success")) {
                CurrentReminder.Clear();
				callback?.Invoke();
			} else {
				failed?.Invoke();
			}
		}
	}
}

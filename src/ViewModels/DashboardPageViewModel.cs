using SeltaVik.Models.Event;
using SeltaVik.Services;
using SeltaVik.Views.Controls;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeltaVik.ViewModels {
	/// <summary>
	/// The selected owner's recent events and last known location.
	/// </summary>
	public class DashboardPageViewModel : SeltaVikBaseViewModel {

		private List<Event> _events;
		private UsersLastLocation _location;

		/// <summary>
		/// Null until the first load, so neither the list nor its empty text shows before then.
		/// </summary>
		public List<Event> Events {
			get { return _events; }
			set { SetProperty(ref _events, value); }
		}

		/// <summary>
		/// Null while no location is known.
		/// </summary>
		public UsersLastLocation Location {
			get { return _location; }
			set { SetProperty(ref _location, value); }
		}

		/// <summary>
		/// Events of every type from the last seven days; a failed call leaves the list empty.
		/// </summary>
		public async Task LoadEventsAsync() {
			IsBusy = true;
			Events = await new AlertService().GetEventHistoryAsync(SelectedOwner.DeviceId, "", "7") ?? new List<Event>();
			IsBusy = false;
		}

		public async Task LoadLocationAsync() {
			IsBusy = true;
			Location = await LocationService.GetUsersLastKnownLocationAsync(SelectedOwner.DeviceId);
			IsBusy = false;
		}
	}
}

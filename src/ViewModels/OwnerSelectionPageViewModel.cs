using MvvmHelpers;
using SeltaVik.Models.Auth;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SeltaVik.ViewModels {
	/// <summary>
	/// Holds the owners a caregiver can choose between; the list is the caller's own collection,
	/// not a copy.
	/// </summary>
	public class OwnerSelectionPageViewModel : BaseViewModel {

        public ObservableCollection<DisplayUser> OwnerList;

        public OwnerSelectionPageViewModel(ObservableCollection<DisplayUser> owners)
        {
            OwnerList = new ObservableCollection<DisplayUser>();
            // Replaces the collection made on the line above, so changes the caller makes to the
            // passed list show here.
            OwnerList = owners;
        }
	}
}

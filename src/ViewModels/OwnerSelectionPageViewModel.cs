/*
 * Holds the owner list given at construction; the same collection is kept, so changes to it show
 * here.
 */
using MvvmHelpers;
using SeltaVik.Models.Auth;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SeltaVik.ViewModels {
	public class OwnerSelectionPageViewModel : BaseViewModel {

        public ObservableCollection<DisplayUser> OwnerList;

        public OwnerSelectionPageViewModel(ObservableCollection<DisplayUser> owners)
        {
            OwnerList = owners;
        }
	}
}

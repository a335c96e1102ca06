using MvvmHelpers;
using SeltaVik.Models.Auth;
using SeltaVik.Services;
using Xamarin.Forms;

namespace SeltaVik.ViewModels {
	/// <summary>
	/// Base of the app's view models. SelectedOwner is the owner whose data the pages show, shared
	/// by every view model.
	/// </summary>
	public class SeltaVikBaseViewModel : BaseViewModel {

		public static DisplayUser SelectedOwner { get; set; }

		/// <summary>
		/// Registers the services with DependencyService; the mock provider service only when
		/// useMocks is true.
		/// </summary>
		public static void Init(bool useMocks) {
			DependencyService.Register<IConfigurationService, ConfigurationService>();
			DependencyService.Register<IProviderService, ProviderService>();
			if (useMocks) {
				DependencyService.Register<IMockProviderService, MockProviderService>();
			}
		}
	}
}

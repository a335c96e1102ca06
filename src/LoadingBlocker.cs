/*
 * Covers a page with a running activity indicator while ShowLoading is true; the page templates
 * bind ShowLoading to the view model's IsBusy.
 */
using Xamarin.Forms;

namespace SeltaVik {

    public class LoadingBlocker : ContentView {

        public static readonly BindableProperty ShowLoadingProperty = BindableProperty.Create(
            nameof(ShowLoading), typeof(bool), typeof(LoadingBlocker), false, propertyChanged: OnShowLoadingChanged);

        readonly ActivityIndicator _indicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };

        public LoadingBlocker() {
            IsVisible = false;
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.3);
            Content = _indicator;
        }

        public bool ShowLoading {
            get { return (bool)GetValue(ShowLoadingProperty); }
            set { SetValue(ShowLoadingProperty, value); }
        }

        static void OnShowLoadingChanged(BindableObject bindable, object oldValue, object newValue) {
            var blocker = (LoadingBlocker)bindable;
            blocker.IsVisible = blocker._indicator.IsRunning = (bool)newValue;
        }
    }
}

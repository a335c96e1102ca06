/*
 * A map that pins and centres on a person's last known location and runs a background check once
 * per second. The check re-centres the map when its visible region sits near latitude and
 * longitude 0,0. When the region stays null, it asks the owning page to rebuild the map. The loop
 * runs until Cancel is called, and all map changes are sent back to the main thread.
 */
using Microsoft.AppCenter.Crashes;
using SeltaVik.ViewModels;
using SeltaVik.Views.Pages;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace SeltaVik.Views.Controls {

    public class CustomMap : Map {
        /// <summary>
        /// The ±5 degree limits mark the box around 0,0 that counts as a region that has not been
        /// positioned.
        /// </summary>
        private const int MIN_LATITUDE = -5;
        private const int MAX_LATITUDE = 5;
        private const int MIN_LONGITUDE = -5;
        private const int MAX_LONGITUDE = 5;

        CancellationTokenSource _cts;
        /// <summary>
        /// Counts consecutive checks that found Region null. It is reset to 0 as soon as a region
        /// is present.
        /// </summary>
        int _badRegionCount = 0;
        private readonly DashboardPageViewModel _viewModel;
        private readonly DashboardPage _page;

        private void MoveToRegion(UsersLastLocation location) {
            try {
                if (location != null) {
                    // The span is centred on the location with a radius of MapRadius miles, so the
                    // default gives a 3-mile radius. Errors are reported to App Center instead of
                    // being thrown, and a null location does nothing.
                    this.MoveToRegion(MapSpan.FromCenterAndRadius(location.Position, Distance.FromMiles(MapRadius)), true);
                }
            } catch (Exception e) {
                Crashes.TrackError(e);
            }
        }

        private async Task KludgeFixIfMapRegionNearZeroAsync(UsersLastLocation location, CancellationToken cancellationToken) {
            try {
                while (true) {
                    if (cancellationToken.IsCancellationRequested) {
                        break;
                    }

                    if (this.Region != null) {
                        _badRegionCount = 0;
                        Position pos = this.Region.FarLeft;
                        double lat = pos.Latitude;
                        double lon = pos.Longitude;

                        // Only the far-left corner is tested. For example, a FarLeft of (0.3,
                        // -1.2) lies inside the box and causes a re-centre, while (51.5, -0.1)
                        // does not.
                        if (lat > MIN_LATITUDE && lat < MAX_LATITUDE && lon > MIN_LONGITUDE && lon < MAX_LONGITUDE) {
                            Device.BeginInvokeOnMainThread(() => {
                                MoveToRegion(location);
                            });
                        }
                    } else {
                        // Workaround a bug where sometimes the map becomes corrupt, need to reload it on the page level to recover.
                        _badRegionCount++;
                        // The first null region only re-centres. From the second null in a row
                        // onward, the page is also asked to rebuild the map.
                        if (_badRegionCount > 1) {
                            Device.BeginInvokeOnMainThread(() => {
                                _page.CreateMap(location, connected: false);
                            });
                        }

                        Device.BeginInvokeOnMainThread(() => {
                            MoveToRegion(location);
                        });
                    }

                    // The delay also watches the token, so a cancel during the wait ends the loop
                    // through the exception that is caught below.
                    await Task.Delay(TimeSpan.FromSeconds(1), cancellationToken);
                }
            } catch (TaskCanceledException) {
                // Eat the cancel exception
            }
        }

        private void AddPin(UsersLastLocation location) {
            // The pins are cleared even when location is null, which leaves the map with no pin.
            this.Pins.Clear();
            if (location != null) {
                // The Address getter falls back to a fixed text, so this never sees null. The
                // cleaned single-line address is also written back to the location.
                location.Address = location.Address.Replace("\n", " ");
                Pin pin = new Pin {
                    Label = "Last Known Location",
                    Address = location.Address,
                    Position = location.Position
                };
                this.Pins.Add(pin);
            }
        }

        public double MapRadius { get; set; } = 3;
        public bool HideCenterLocation { get; set; } = true;

        /// <summary>
        /// The check loop starts as soon as the map is built, so the owner must call Cancel to stop
        /// it.
        /// </summary>
        public CustomMap(DashboardPageViewModel viewModel, DashboardPage page, UsersLastLocation location) : base() {
            this.BindingContext = viewModel;
            _viewModel = viewModel;
            _page = page;

            MyLocationEnabled = false;
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            UiSettings.ZoomGesturesEnabled = true;
            UiSettings.ZoomControlsEnabled = true;
            HideCenterLocation = true;
            UiSettings.ScrollGesturesEnabled = true;

            AddPin(location);
            StartKludgeThread(location);
        }

        public void StartKludgeThread(UsersLastLocation location) {
            // A new loop starts only if none has run yet or the last one was cancelled, so
            // repeated calls never run two loops at once.
            if (_cts == null || _cts.IsCancellationRequested) {
                _cts = new CancellationTokenSource();
                var token = _cts.Token;
                Task.Run(() => KludgeFixIfMapRegionNearZeroAsync(location, token));
            }
        }

        public void Cancel() {
            if (_cts != null && !_cts.IsCancellationRequested) {
                _cts.Cancel();
            }
        }
    }
}

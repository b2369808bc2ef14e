/*
 * Code-behind for the search page: it runs a nearby search the first time the page appears,
 * switches between list and map views, and opens a detail page for a selected list row or a
 * "holy_tap" message. The view model's location-error and POI-changed events and the message
 * subscription are attached in OnAppearing and removed in OnDisappearing, so they only act while
 * the page is visible. When the POIs change, the view model's MapPOIs are copied onto the map, and
 * an empty result moves the map to a fixed region. Two flags carry state between calls: whether
 * first-appearance setup has run and whether nearby mode is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selbetra.Models.Objects;
using Selbetra.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Selbetra.Views;
using Selbetra.EventHandlers;
using Selbetra.Views.Common;
using System.Collections.Generic;
using Xamarin.Forms.Maps;
using Acr.UserDialogs;

namespace Selbetra.Pages
{
    public partial class SearchPage : SelbetraTabbedPage<SearchPageViewModel>
    {
        /// <summary>
        /// Set after the first OnAppearing so the initial search and mode setup do not repeat when
        /// returning from a detail page.
        /// </summary>
        bool _initFlag = false;

        /// <summary>
        /// Starts true; TogglerSearchTypeAction reruns the nearby search only while this is set.
        /// </summary>
        bool _nearbyToggled = true;

        public SearchPage()
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);

            NavigationPage.SetBackButtonTitle(this, "");

            SelectedTab = SelbetraTabBar.SelectedTabEnum.Search;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing(); //Must stay here, otherwise MasterDetail navigation menu will freeze

            // Attached on every appearance and detached in OnDisappearing, so the two stay paired
            // and only one subscription exists at a time.
            ViewModel.OnLocationError += OnLocationError;
            ViewModel.OnMapPOIsChanged += OnMapPOIsChanged;

            if (!_initFlag)
            {
                ViewModel.SearchNearby();
                // Applies the view model's stored ListMode to the container visibility.
                ToggleMapListMode(ViewModel.ListMode);

                _initFlag = true;
            }

            // A "holy_tap" message carrying an IMapPOI opens that object's detail page.
            MessagingCenter.Subscribe<IMapPOI>(this, "holy_tap", async (sender) =>
            {
                await GoToHolyDetail(sender);
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ViewModel.OnLocationError -= OnLocationError;
            ViewModel.OnMapPOIsChanged -= OnMapPOIsChanged;

            MessagingCenter.Unsubscribe<IMapPOI>(this, "holy_tap");
        }

        public void TogglerViewTypeAction(object sender, EventArgs args)
        {
            ViewModel.ListMode = !ViewModel.ListMode;
            ToggleMapListMode(ViewModel.ListMode);
        }

        public void TogglerSearchTypeAction(object sender, EventArgs e)
        {
            // Flipping the query type reruns the nearby search so the results match the new type;
            // with nearby mode off, the data stays as it is.
            ViewModel.QueryChurches = !ViewModel.QueryChurches;


            //Reload Data
            if (_nearbyToggled)
            {
                ViewModel.SearchNearby();
            }
        }

        public void OnTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        public async void OnSearchEntryCompleted(object sender, EventArgs args)
        {
        }

        public async void ActionSearch(object sender, EventArgs args)
        {
        }

        public void ActionNearby(object sender, EventArgs args)
        {
            // Passes the opposite of the current state; the flag itself only changes inside
            // ToggleNearbyMode once the search finishes.
            ToggleNearbyMode(!_nearbyToggled);
        }

        public async void ListItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            if (args.SelectedItem == null)
                return;

            if (args.SelectedItem != null)
            {
                await GoToHolyDetail(args.SelectedItem as IHolyObjectPresentation);
            }

            // Clearing the selection lets the same row be tapped again, since the
            // selection-changed event only fires when the value changes.
            List.SelectedItem = null; // de-select the row
        }

        protected override async Task OnLoadStart()
        {

        }

        protected override async Task OnLoadSuccess()
        {

        }

        protected override async Task OnLoadError(string title, string message)
        {
            await base.OnLoadError(title, message);

            await DisplayAlert(title, message, AppResources.OKButtonTitle);
        }

        protected async Task OnLocationError(string title, string message)
        {
            // On a location error the button shows the same image as the nearby-off state.
            NearbyButton.Image = "perto_mim_1";

            await DisplayAlert(title, message, AppResources.OKButtonTitle);
        }

        protected void OnMapPOIsChanged(object sender, EventArgs args)
        {
            UpdateMapAndList();
        }

        private void ToggleMapListMode(bool isListMode)
        {
            // Exactly one of the two containers is visible at a time.
            this.ListContainer.IsVisible = isListMode;
            this.MapContainer.IsVisible = !isListMode;

            //Request Pin to Anotation adjusting
            if (!isListMode)
            {
                // PinToAnnotations is a delegate, invoked only when switching to the map and only
                // if one is assigned.
                if (Map.PinToAnnotations != null)
                {
                    Map.PinToAnnotations(); //safe call
                }
            }
        }

        private async Task ToggleNearbyMode(bool isNearbyEnabled)
        {
            // The button stays disabled while the search runs, blocking repeated taps, and is
            // re-enabled at the end.
            NearbyButton.IsEnabled = false;

            if (isNearbyEnabled)
            {
                NearbyButton.Image = "perto_mim_2";

                await ViewModel.SearchNearby();
            }
            else
            {
                NearbyButton.Image = "perto_mim_1";
            }

            this._nearbyToggled = isNearbyEnabled;
            NearbyButton.IsEnabled = true;
        }

        private void MoveToDefaultLocation()
        {
            // MapSpan takes the centre followed by latitude and longitude spans in degrees, here 3
            // and 4.
            Map.MoveToRegion(new MapSpan(new Position(38.42d, -9.80d), 3d, 4d));
        }

        private void UpdateMapAndList(bool adjustRegionToAnnotation)
        {
            // The flag applies only while POIList is assigned and is then restored to true. The
            // list is copied so later changes to the view model's collection do not alter the
            // map's list, and it is null when MapPOIs is null.
            Map.AdjustRegionToAnnotations = adjustRegionToAnnotation;
            Map.POIList = (ViewModel.MapPOIs != null) ? new List<IMapPOI>(ViewModel.MapPOIs) : null;
            Map.AdjustRegionToAnnotations = true;
        }

        private void UpdateMapAndList()
        {
            UpdateMapAndList(true);

            // A null or empty POI list leaves nothing to fit the region to, so the map falls back
            // to the fixed default region.
            if ((Map.POIList == null) || (Map.POIList.Count < 1))
            {
                MoveToDefaultLocation();
            }
        }

        private async Task GoToHolyDetail(IHolyObjectPresentation holyObject)
        {
            // The detail view model is typed by the object's Type and carries the object as its
            // Subject.
            var detailVModel = new DetailPageViewModel(holyObject.Type)
            {
                Subject = holyObject
            };

            //If a place is being selected, reload data from API
            if (!ViewModel.QueryChurches && holyObject.Type == HolyObjectType.Place)
            {
                ShowActivityIndicator();

                await detailVModel.ReloadHolyData();

                HideActivityIndicator();
            }

            await Navigation.PushAsync(new DetailPage(detailVModel));
        }
    }
}

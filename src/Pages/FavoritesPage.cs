using System;
using System.Threading.Tasks;
using Selbetra.Models.Objects;
using Selbetra.ViewModels;
using Selbetra.Views;
using Selbetra.Views.Common;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Selbetra.Pages
{
    public partial class FavoritesPage : SelbetraTabbedPage<FavoritesViewModel>
    {

        public FavoritesPage()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            SelectedTab = SelbetraTabBar.SelectedTabEnum.Favorites;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Handlers are added here and removed in OnDisappearing, so each appearance adds
            // exactly one subscription and the view model stops calling into the page while it is
            // hidden.
            ViewModel.OnWillRemoveFavorite += OnWillRemoveFavorite;
            ViewModel.OnDidRemoveFavorite += OnDidRemoveFavorite;

            // Favorites are reloaded on every appearance, so the list is refreshed when the user
            // returns from a detail page.
            await ViewModel.LoadFavorites();
        }
        
        protected override async void OnDisappearing()
        {
            base.OnDisappearing();

            ViewModel.OnWillRemoveFavorite -= OnWillRemoveFavorite;
            ViewModel.OnDidRemoveFavorite -= OnDidRemoveFavorite;
        }

        protected async override Task OnLoadError(string title, string message)
        {
            await base.OnLoadError(title, message);
            
            // Restores the list to the enabled, fully opaque state that OnDidRemoveFavorite also
            // sets, so a failure cannot leave it dimmed after OnWillRemoveFavorite.
            Favorites.IsEnabled = true;
            Favorites.Opacity = 1;
        }

        protected virtual async Task OnWillRemoveFavorite(IHolyObjectPresentation favorite)
        {
            // While a removal is pending, the list is disabled and dimmed to 0.8 opacity so other
            // cards cannot be tapped until OnDidRemoveFavorite restores it.
            Favorites.IsEnabled = false;
            Favorites.Opacity = .8d;
        }

        protected virtual async Task OnDidRemoveFavorite(IHolyObjectPresentation favorite)
        {
            Favorites.IsEnabled = true;
            Favorites.Opacity = 1d;
        }

        protected async void OnLightCandleTouched(object sender, EventArgs args)
        {
            // The tapped view's BindingContext is the card it displays.
            var card = (sender as BindableObject).BindingContext as IHolyObjectPresentation;
            // The detail view model is built from the card's Type, and the card itself is set as
            // its Subject.
            await Navigation.PushAsync(new DetailPage(new DetailPageViewModel(card.Type)
            {
                Subject = card
            }));
        }

        protected async void OnRemoveFavoriteTouched(object sender, EventArgs args)
        {

            var card = (sender as BindableObject).BindingContext as IHolyObjectPresentation;
            // The view model raises the will and did removal events that are handled above.
            await ViewModel.RemoveFavorite(card);
        }

        public async void DidTapFavorite(object sender, EventArgs args)
        {
            //nav to detail page passing subject in favorite
            var card = (sender as BindableObject).BindingContext as IHolyObjectPresentation;
            // Same navigation as OnLightCandleTouched.
            await Navigation.PushAsync(new DetailPage(new DetailPageViewModel(card.Type)
            {
                Subject = card
            }));
        }
    }
}

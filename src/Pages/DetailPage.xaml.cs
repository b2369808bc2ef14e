/*
 * Shows one saint or church in detail. Each time the page appears it rebuilds its XAML tree, sets
 * the header image crop and the home button, and then binds the view model after a short delay. On
 * the first appearance only, it also loads the favorite state, related items and candles.
 * Disappearing unhooks the home button and drops the binding context and content, so the next
 * appearance starts from a fresh tree. Tapping a related item opens another DetailPage or the
 * candle page, pairing the subject with that item.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Selbetra.Models.Objects;
using Selbetra.Pages.Account;
using Selbetra.Session;
using Selbetra.ViewModels;
using Selbetra.Views.Common;
using FFImageLoading.Work;
using FFImageLoading.Transformations;
using Selbetra.Resources;
using Xamarin.Forms;

namespace Selbetra.Pages
{
    public partial class DetailPage : BasePage<DetailPageViewModel>
    {
        /// <summary>
        /// Set on the first run of initPage, so the favorite, related and candle loads run once per
        /// page instance and later appearances only hide the indicator.
        /// </summary>
        private bool _initialized;

        public DetailPage(DetailPageViewModel vm) : base(vm)
        {
        }

        protected override async void OnAppearing ()
        {
            // The names of the previous load are dropped, or loading the tree again clashes with them.
            ClearValue (Xamarin.Forms.Internals.NameScope.NameScopeProperty);
            // Needed on every appearance because OnDisappearing sets Content to null.
            InitializeComponent ();
            base.OnAppearing();
            this.DetailImage.Transformations = new List<ITransformation> { new CropTransformation (0, 0, -LayoutResources.DetailImageHeight, 1, 1) };
            this.DetailImage.Source = ViewModel.Subject.DetailImage;

            if (this.FakeNavigationBar != null)
            {
                this.FakeNavigationBar.HomeButton.IsVisible = true;
                this.FakeNavigationBar.HomeButton.Clicked += OnHomeClicked;
            }
            ShowActivityIndicator();
            // Not awaited, so OnAppearing returns while the delay and the loads are still running.
            initPage();

        }

        private async Task initPage()
        {
            await Task.Delay(500);

            this.BindingContext = ViewModel;
            if (!_initialized)
            {
                _initialized = true;
                this.SetPageContentIsSaintOrChurch(true);

                if (SelbetraSession.Instance.IsAuthenticated())
                {
                    // Runs only for authenticated sessions; otherwise ShowFavoritesEnabled keeps
                    // whatever value it already had.
                    this.SetFavoriteUI(await this.ViewModel.CheckFavorite());
                }
                await this.ViewModel.LoadRelated ();
                await this.ViewModel.LoadCandles();
                
            } 
            else
            {
                // Later appearances reload nothing, so this only hides the indicator shown in
                // OnAppearing.
                HideActivityIndicator();
            }
        }

        protected override async void OnDisappearing ()
        {
            if (this.FakeNavigationBar != null)
            {
                this.FakeNavigationBar.HomeButton.Clicked -= OnHomeClicked;
            }
            // Binding context and content are released here; OnAppearing rebuilds both.
            this.BindingContext = null;
            base.OnDisappearing();
            Content = null;
            System.GC.Collect();
        }

        protected override async Task OnAuthenticationError(string title, string message)
        {
            this.HideActivityIndicator();
            this.FavoritesButton.IsVisible = false;
        }

        private async void DidLoadImage(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e) {
            
        }
         
        private async void OnHomeClicked(object sender, EventArgs args)
        {
            await PopToMainPage();
        }

        protected async void OnLightCandleTouched(object sender, EventArgs args)
        {

            Sanctus sanctus;
            Ecclesia ecclesia;
            // A candle needs one saint and one church. When the listed counterparts are saints,
            // the tapped item gives the saint and the subject gives the church; otherwise the
            // roles swap. For example, on a church page listing saints, tapping a saint pairs that
            // saint with this church.
            if (this.ViewModel.Counterpart == HolyObjectType.Saint)
            {
                sanctus = ((IHolyObjectPresentation)(sender as BindableObject).BindingContext).Sanctify();
                ecclesia = this.ViewModel.Subject.AedificaboEcclesiam();
            }
            else
            {
                sanctus = this.ViewModel.Subject.Sanctify();
                ecclesia = ((IHolyObjectPresentation)(sender as BindableObject).BindingContext).AedificaboEcclesiam();
            }
            Candela candela = new Candela(sanctus, ecclesia);

            await Navigation.PushAsync(new LightCandlePage(new LightCandleViewModel(candela)));
        }


        protected override async void OnFavoritesClicked (object sender, EventArgs args)
        {
            // A user id above zero counts as logged in; otherwise this page is passed to the
            // not-logged page.
            if (SelbetraSession.Instance.UserId > 0)
            {
                this.SetFavoriteUI(await this.ViewModel.ToggleFavorite());

            }
            else
            {
                await Navigation.PushAsync(new UserNotLoggedPage(this));
            }
        }

        public async void DidTapSubject(object sender, EventArgs args) 
        {
            // Only a View sender carries the tapped item as its binding context; any other sender
            // is ignored.
            if (sender == null || !(sender is Xamarin.Forms.View))
            {
                return;
            }
            var senderView = sender as Xamarin.Forms.View;
            // The new page keeps this page's counterpart type. A binding context that is not an
            // IHolyObjectPresentation becomes a null subject.
            await this.Navigation.PushAsync(new DetailPage(
                new DetailPageViewModel (this.ViewModel.Counterpart) { Subject = senderView.BindingContext as IHolyObjectPresentation }
            ));
        }

        private void SetFavoriteUI(bool isFavorite)
        {
            this.ViewModel.ShowFavoritesEnabled = isFavorite;
        }
    }
}

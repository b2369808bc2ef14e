/*
 * The home tab page: each time it appears it loads candles, then daily saints, then nearby
 * churches through its view model, and a tap on a card opens a detail page for that card's
 * subject.
 */
using System;
using Selbetra.Models.Objects;
using Selbetra.ViewModels;
using Selbetra.Views;
using Xamarin.Forms;

namespace Selbetra.Pages
{
    public partial class MainPage : SelbetraTabbedPage<MainPageViewModel>
    {
        public MainPage()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            SelectedTab = SelbetraTabBar.SelectedTabEnum.Home;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Awaited in turn, so each load starts only after the previous one finishes.
            await ViewModel.LoadCandles();
            await ViewModel.LoadDailySaints();
            await ViewModel.LoadNearbyChurches();
        }

        /// <summary>
        /// A card or its candle button opens the detail page of the card's saint or church.
        /// </summary>
        protected async void DidTapSubject(object sender, EventArgs args)
        {
            // The tapped view's BindingContext must be an IHolyObjectPresentation, or subject is
            // null and subject.Type throws.
            var subject = (sender as BindableObject).BindingContext as IHolyObjectPresentation;
            await Navigation.PushAsync(new DetailPage(new DetailPageViewModel(subject.Type)
            {
                Subject = subject
            }));
        }
    }
}

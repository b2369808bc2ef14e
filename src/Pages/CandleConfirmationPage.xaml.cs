/*
 * Loads candles when the page appears, then fades the Selbetra image to transparent over two
 * seconds on a repeating four-second timer while the page stays visible. Leaving the page clears a
 * shared flag that stops the timer, and the handlers open the main, prayer and share pages.
 */
using System;
using Selbetra.ViewModels;
using Selbetra.Helpers;
using Selbetra.Models;
using Xamarin.Forms;

namespace Selbetra.Pages
{
    public partial class CandleConfirmationPage : BasePage<CandleConfirmationViewModel>
    {
        /// <summary>
        /// Read by the timer callback: once it is false, the callback returns false and
        /// Device.StartTimer stops repeating.
        /// </summary>
        bool _timerFlag;

        public CandleConfirmationPage(CandleConfirmationViewModel vm) : base(vm)
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Set before the load, so a page that disappears meanwhile keeps its cleared flag.
            _timerFlag = true;

            await ViewModel.LoadCandles();

            // Starts only after LoadCandles finishes, so the first fade comes four seconds after
            // loading.
            Device.StartTimer(TimeSpan.FromSeconds(4), () =>
            {
                if (!_timerFlag)
                    return false;

                SelbetraImage.FadeTo(0, 2000, Easing.CubicOut);

                return true;
			});
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _timerFlag = false;
        }

        async void OnHomeTouched(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new MainPage(), false);

            PushToMainPageAndClearStack();
        }

        async void PagelaTapped(object sender, EventArgs args)
		{
            // Builds a new view model from the current candle, typed as a prayer.
            await Navigation.PushAsync(new PrayerPage(new CandleConfirmationViewModel(ViewModel.Candle, HolyObjectType.Prayer)));
		}

        async void OnShareTouched(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new FacebookSharePage(ViewModel));
        }
    }
}

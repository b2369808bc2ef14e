/*
 * Navigation bar bound to the session's bar view model; tapping the candle button fetches the
 * user's lit candles and opens the confirmation page only when the button shows the badge and
 * candles exist.
 */
using System;

using Selbetra.Models.Out;
using Selbetra.Pages;
using Selbetra.Services;
using Selbetra.Session;
using Selbetra.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Selbetra.Views
{
    public partial class SelbetraNavigationBar : ContentView
    {
        /// <summary>
        /// Expose the XAML-created controls so a hosting page can reach them.
        /// </summary>
        public Button BackButton { get { return _BackButton; } }
        public Button HomeButton { get { return _HomeButton; } }

        public Label TitleLabel { get { return _TitleLabel; } }
        public Button CandleButton { get { return _CandleButton; } }

        public SelbetraNavigationBar()
        {
            InitializeComponent();
            BindingContext = SelbetraSession.Instance.BarViewModel;
        }

        async void OnCandleClicked(object sender, EventArgs args)
        {
            try
            {
                var candles = await SelbetraClient.GetLitCandles(SelbetraSession.Instance.UserId);

                // The cast compares the image's file name, so both the badge image and a non-empty
                // list are required.
                if ((string)CandleButton.Image == "candlebadge" && candles.Count != 0)
                {
                    await Navigation.PushAsync(new CandleConfirmationPage(new CandleConfirmationViewModel()));
                }
            }
            catch (Exception e)
            {
                // Any failure, including the fetch, shows the exception message instead of
                // escaping the async void handler.
                await Application.Current.MainPage.DisplayAlert("", e.Message, AppResources.OKButtonTitle);
            }
        }
    }
}

/*
 * Lets a signed-in user pick a date and time and light a candle through the view model, then opens
 * a follow-up page based on the reply. The constructor sets both the picker's earliest date and
 * the view model's request date and time to the current moment. While the page is visible it
 * listens for the view model's OnCandleLit event and asks the view model for the unit cost.
 * Tapping Light either asks the view model to light the candle or, for a guest, opens the
 * not-logged-in page. An InsufficientFunds reply opens the in-app purchase page, and any other
 * reply opens the confirmation page.
 */
using System;
using System.Threading.Tasks;
using Selbetra.EventHandlers;
using Selbetra.Models.Out;
using Selbetra.Session;
using Selbetra.ViewModels;
using Selbetra.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Selbetra.Pages
{
    public partial class LightCandlePage : BasePage<LightCandleViewModel>
    {
        public LightCandlePage(LightCandleViewModel vm) : base(vm)
        {
            this.InitializeComponent();

            // Reading the clock once keeps the picker minimum, the request date and the request
            // time on the same moment.
            var now = DateTime.Now;

            this.DatePicker.MinimumDate = now;
            this.ViewModel.RequestDate = now;
            this.ViewModel.RequestTime = now.TimeOfDay;

            this.DetailImage.Transformations = new System.Collections.Generic.List<FFImageLoading.Work.ITransformation>
            {
                new FFImageLoading.Transformations.CropTransformation(0, 0, -Selbetra.Resources.LayoutResources.DetailImageHeight, 1, 1)
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handler is added here and removed in OnDisappearing, so each appearance adds one
            // subscription and a hidden page does not navigate on a reply.
            this.ViewModel.OnCandleLit += OnCandleLit;
            this.ViewModel.GetUnitCost();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.ViewModel.OnCandleLit -= OnCandleLit;
        }

        protected override async Task OnLoadError(string title, string message)
        {
            await base.OnLoadError(title, message);
            await DisplayAlert(title, message, AppResources.OKButtonTitle);
        }

        protected virtual async Task OnCandleLit(FireCandleOut.ReplyState state)
        {
            // This runs before navigation, whatever the reply state is.
            await this.OnLoadSuccess();

            // Go to the not enough credits page...
            if (state == FireCandleOut.ReplyState.InsufficientFunds)
            {
                await this.Navigation.PushAsync(new InAppPurchasePage());
            }
            else
            { // Go to the success page...
                await this.Navigation.PushAsync(new CandleConfirmationPage(new CandleConfirmationViewModel(ViewModel.Candle, HolyObjectType.Saint)));
            }
        }

        // The user tapped on the "Light" button.
        private async void LightButtonTapped(object sender, EventArgs e)
        {
            // If the user is authenticated, light the Selbetra...
            if (SelbetraSession.Instance.IsAuthenticated())
            {
                await this.ViewModel.LightCandle();
            }
            else // Otherwise go to the not logged in page...
            {
                await this.Navigation.PushAsync(new Account.UserNotLoggedPage(this));
            }
        }
    }
}

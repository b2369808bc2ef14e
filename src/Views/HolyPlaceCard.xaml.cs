/*
 * A card view that forwards three private touch handlers to public events, passing along the
 * original sender and arguments so listeners see which control fired.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Selbetra.Views
{
    public partial class HolyPlaceCard : ContentView
    {
        public event EventHandler CardTouched;
        public event EventHandler LightCandleTouched;
        public event EventHandler ToggleFavoriteTouched;

        public HolyPlaceCard()
        {
            // Builds the layout from the paired XAML.
            InitializeComponent();
        }

        private void OnCardTouched(object sender, EventArgs args)
        {
            // Only raises when someone has subscribed; with no listeners the touch is ignored.
            if (CardTouched != null)
                CardTouched(sender, args);
        }

        private void OnCandleButtonTouched(object sender, EventArgs args)
        {
            if (LightCandleTouched != null)
                LightCandleTouched(sender, args);
        }

        private void OnFavoriteButtonTouched(object sender, EventArgs args)
        {
            if (ToggleFavoriteTouched != null)
                ToggleFavoriteTouched(sender, args);
        }
    }
}

/*
 * Keeps the tab bar's button icons in step with a selected-tab value and passes each selection to
 * a single async callback. Assigning SelectedTab, or tapping a tab button, goes through
 * SetSelectedTab, which swaps the button images and then invokes OnTabSelected. The profile button
 * invokes the callback directly. The candle button asks the service for the user's lit candles
 * before opening a confirmation page. Bindings resolve against the session's bar view model.
 */
namespace Selbetra.Views
{
    using Selbetra.Models.Objects;
    using Selbetra.Models.Out;
    using Selbetra.Pages;
    using Selbetra.Session;
    using Xamarin.Forms;

    using System;
    using System.Collections.Generic;

    public partial class SelbetraTabBar : ContentView
    {
        /// <summary>
        /// OneWayToSource pushes values set on the control out to a bound source rather than
        /// reading them in; None is the starting value.
        /// </summary>
        public static readonly BindableProperty SelectedTabProperty = BindableProperty.Create<SelbetraTabBar, SelectedTabEnum>(p => p.SelectedTab, SelectedTabEnum.None, BindingMode.OneWayToSource);

        public List<Candela> candleList = null;

        public Selbetra.ViewModels.MainPageViewModel pageview = null;

        /// <summary>
        /// SetSelectedTab and OnProfileClicked invoke this without awaiting the returned task, so
        /// the bar never waits for a handler to finish.
        /// </summary>
        public delegate System.Threading.Tasks.Task OnTabSelectedEventHandler(SelectedTabEnum selectedTab);

        public SelectedTabEnum SelectedTab
        {
            get
            {
                return (SelectedTabEnum)GetValue(SelectedTabProperty);
            }

            set
            {
                // Compared before SetValue, since afterwards the getter already returns the new
                // value and every assignment would look unchanged.
                var unchanged = value == this.SelectedTab;
                SetValue(SelectedTabProperty, value);

                // Refreshes the icons and raises OnTabSelected once on every assignment: a new
                // value does so through OnPropertyChanged, an equal one here.
                if (unchanged)
                {
                    this.SetSelectedTab(this.SelectedTab);
                }
            }
        }

        /// <summary>
        /// A single public field: assigning replaces any earlier handler, and while it is null, tab
        /// changes update icons only.
        /// </summary>
        public OnTabSelectedEventHandler OnTabSelected;

        public SelbetraTabBar()
        {
            this.InitializeComponent();

            // The binding context comes from the session singleton rather than from the hosting
            // page.
            this.BindingContext = SelbetraSession.Instance.BarViewModel;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // A new SelectedTab value refreshes the icons and notifies listeners here.
            if (string.Equals(propertyName, nameof(this.SelectedTab)))
            {
                this.SetSelectedTab(this.SelectedTab);
            }
        }

        /// <summary>
        /// Every call first resets all four tab images, then highlights at most one. None,
        /// UserProfile and Candle match no highlighting case, so all four stay unselected. Passing
        /// cancelEvent true, as in SetSelectedTab(Home, true), changes the icons without invoking
        /// OnTabSelected.
        /// </summary>
        public void SetSelectedTab(SelectedTabEnum selectedTab, bool cancelEvent = false)
        {
            // Reset images
            this.HomeButton.Image = "homeicon";
            this.SearchButton.Image = "searchicon";
            this.FavoritesButton.Image = "favoritesicon";
            this.HelpButton.Image = "videonavigationicon";

            // Set to selected image
            switch (selectedTab)
            {
                case SelectedTabEnum.Home:
                    this.HomeButton.Image = "homeiconselected";
                    break;
                case SelectedTabEnum.Search:
                    this.SearchButton.Image = "searchiconselected";
                    break;
                case SelectedTabEnum.Favorites:
                    this.FavoritesButton.Image = "favoritesiconselected";
                    break;
                case SelectedTabEnum.Help:
                    this.HelpButton.Image = "icon_ajuda";
                    break;
                case SelectedTabEnum.None:
                    break;
            }

            // Fire event if necessary
            if (cancelEvent == false && this.OnTabSelected != null)
            {
                this.OnTabSelected(selectedTab);
            }
        }

        /// <summary>
        /// Tap handlers call SetSelectedTab directly and never assign SelectedTab, so the guard
        /// compares against the last assigned value. With SelectedTab at None, tapping Home twice
        /// raises OnTabSelected twice.
        /// </summary>
        private async void OnHomeClicked(object sender, EventArgs args)
        {
            if (this.SelectedTab != SelectedTabEnum.Home)
            {
                this.SetSelectedTab(SelectedTabEnum.Home);
            }
        }

        private async void OnSearchClicked(object sender, EventArgs args)
        {
            if (this.SelectedTab != SelectedTabEnum.Search)
            {
                this.SetSelectedTab(SelectedTabEnum.Search);
            }
        }

        private async void OnFavoritesClicked(object sender, EventArgs args)
        {
            if (this.SelectedTab != SelectedTabEnum.Favorites)
            {
                this.SetSelectedTab(SelectedTabEnum.Favorites);
            }
        }

        /// <summary>
        /// Raises UserProfile with no guard and no icon change, so each tap notifies and the
        /// highlighted tab stays as it was.
        /// </summary>
        private async void OnProfileClicked(object sender, EventArgs args)
        {
            if (this.OnTabSelected != null)
            {
                this.OnTabSelected(SelectedTabEnum.UserProfile);
            }
        }

        private async void OnHelpClicked(object sender, EventArgs args)
        {
            if (this.SelectedTab != SelectedTabEnum.Help)
            {
                this.SetSelectedTab(SelectedTabEnum.Help);
            }
        }

        private async void OnCandleClicked(object sender, EventArgs args)
        {
            try
            {
                // The request runs before the badge check, so every tap waits on it even when the
                // icon is not the badge.
                var candles = await Services.SelbetraClient.GetLitCandles(Session.SelbetraSession.Instance.UserId);

                // Opens the confirmation page only when the bound icon is the badge and the user
                // has at least one lit candle. A failure, including the request's, is shown.
                if ((string)this.CandleButton.Image == "candlebadge" && candles.Count != 0)
                {
                    await Navigation.PushAsync(new CandleConfirmationPage(new ViewModels.CandleConfirmationViewModel()));
                }
            }
            catch (Exception e)
            {
                await Application.Current.MainPage.DisplayAlert("", e.Message, AppResources.OKButtonTitle);
            }                
        }

        /// <summary>
        /// UserProfile and Candle have no icon of their own in SetSelectedTab.
        /// </summary>
        public enum SelectedTabEnum
        {
            None,
            Home,
            Search,
            Favorites,
            UserProfile,
            Help,
            Candle
        }
    }
}

/*
 * Base class for pages that show a shared tab bar and turn tab taps into navigation. The bar is
 * looked up by name in the page content each time it is used, so a page with no element named
 * TabBar gets no tab behaviour. The tap handler is attached when the page appears and removed when
 * it disappears, so only the visible page reacts to taps. Most tabs replace the current page
 * rather than stacking a new one on top.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Selbetra.ViewModels;
using Selbetra.Views;
using Selbetra.Pages.Account;
using FFImageLoading.Forms;
using Selbetra.Session;
using Acr.UserDialogs;
using System.Net.Http;
using ModernHttpClient;
using Plugin.Settings;

namespace Selbetra.Pages
{
    public abstract class SelbetraTabbedPage<T> : BasePage<T>  where T : ViewModels.BaseViewModel, new()
    {
        private SelbetraTabBar.SelectedTabEnum _selectedTab;
        /// <summary>
        /// Looked up again on every access rather than cached, so it follows whatever content the
        /// page holds at that moment.
        /// </summary>
        SelbetraTabBar TabBar
        {
            get
            {
                return Content.FindByName<SelbetraTabBar>("TabBar");
            }
        }

        public SelbetraTabBar.SelectedTabEnum SelectedTab
        {
            get
            {
                return _selectedTab;
            }
            set
            {
                _selectedTab = value;
                if(TabBar != null)
                {
                    TabBar.SetSelectedTab(_selectedTab, false);
                }

            }
        }
        protected SelbetraTabbedPage()
        {

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Pairing this with the removal in OnDisappearing stops the handler from being added
            // twice when the page appears again.
            if(TabBar != null)
                TabBar.OnTabSelected += OnTabBarSelected;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (TabBar != null)
                TabBar.OnTabSelected -= OnTabBarSelected;
        }

        async Task OnTabBarSelected(SelbetraTabBar.SelectedTabEnum tab)
        {
            switch (tab)
            {
                case SelbetraTabBar.SelectedTabEnum.Home:
                    // Tapping the tab of the page already shown does nothing, because of this
                    // exact type check.
                    if(GetType() != typeof(MainPage))
                    {
						// The new page is pushed without animation and then this page is removed,
						// so switching tabs does not grow the navigation stack.
						await Navigation.PushAsync(new MainPage(),false);
						Navigation.RemovePage(this);
						
                    }

                    break;
                case SelbetraTabBar.SelectedTabEnum.Help:
                    if (GetType() != typeof(SelbetraHelpPage))
                    {
						await Navigation.PushAsync(new SelbetraHelpPage(), false);
						Navigation.RemovePage(this);
                    }
                    break;
                case SelbetraTabBar.SelectedTabEnum.Search:
                    if (GetType() != typeof(SearchPage))
                    {

						await Navigation.PushAsync(new SearchPage(), false);
						Navigation.RemovePage(this);
                    }
                    break;
                case SelbetraTabBar.SelectedTabEnum.Favorites:
                    if (GetType() != typeof(FavoritesPage))
                    {
                        // A positive UserId counts as signed in.
                        if (SelbetraSession.Instance.UserId > 0)
                        {
							await Navigation.PushAsync(new FavoritesPage(),false);
							Navigation.RemovePage(this);
                        }
	                    else
	                    {
		                    // The favorites page is handed to the sign-in page, and this page
		                    // stays on the stack under it.
		                    var nextPage = new FavoritesPage();
		                    await Navigation.PushAsync(new UserNotLoggedPage(nextPage));
		                    // The bar is reset to this page's tab because favorites did not open.
		                    TabBar.SetSelectedTab(SelectedTab, true);
	                    }

	                    
					}
                    break;
                case SelbetraTabBar.SelectedTabEnum.UserProfile:
                    // The profile tab has no type check and never removes this page, so the
                    // profile or sign-in page is pushed on top of the current page.
                    if (SelbetraSession.Instance.UserId > 0)
                    {
                        await Navigation.PushAsync(new ProfilePage());
                    }
                    else
                    {
	                    await Navigation.PushAsync(new UserNotLoggedPage());
					}
                    break;


            }
        }

    }
}

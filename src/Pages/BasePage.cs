/*
 * Base for content pages that bind a view model, hide the system navigation bar and use an
 * in-layout bar found by name. Each time a page appears it pushes its title into the shared
 * session bar and subscribes to the view model's loading and authentication events and to the
 * bar's buttons; on disappearing it unsubscribes the same handlers. Those events drive a loading
 * dialog, and an authentication error returns to the main page before an alert is shown. The
 * navigation helpers move to the main page by reshaping the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Selbetra.Resources;
using Selbetra.Session;
using Selbetra.ViewModels;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Selbetra.Views;

namespace Selbetra.Pages
{
	public abstract class BasePage<T> : ContentPage where T : BaseViewModel, new()
	{
		#region viewmodel

		private readonly T _viewModel;
		public T ViewModel
		{
			get { return _viewModel; }
		}

		#endregion

		#region fake navigation bar

		/// <summary>
		/// Looked up by name in Content on every access, so it is null when the page layout has no
		/// element with that name, and Content must already be set.
		/// </summary>
		private SelbetraNavigationBar FakeNavigationBar
		{
			get
			{
				return Content.FindByName<SelbetraNavigationBar>("FakeNavigationBar");
			}
		}

		#endregion

		#region constructors

		/// <summary>
		/// The view model becomes the BindingContext, so XAML bindings resolve against it.
		/// </summary>
		protected BasePage(T vm)
		{
			_viewModel = vm;

			BindingContext = _viewModel;

			NavigationPage.SetHasNavigationBar(this, false);

			// iOS gets a fixed background color; other platforms use the shared layout resource.
			BackgroundColor = (Device.OS == TargetPlatform.iOS) ?
				Color.FromHex("#232222") : LayoutResources.BackgroundColor;
		}

		protected BasePage()
            : this(new T())
		{
		}

		#endregion

		#region overrides

		protected override void OnAppearing()
		{
			base.OnAppearing();

			if (FakeNavigationBar != null)
			{
				FakeNavigationBar.TitleLabel.FadeTo(1, 200);
			}

			SetPageTitle(ViewModel.PageTitle);
			SetPageContentIsSaintOrChurch(false);

			// Paired with the removals in OnDisappearing so that a page shown again is not
			// subscribed twice.
			ViewModel.OnLoadStart += OnLoadStart;
			ViewModel.OnLoadError += OnLoadError;
			ViewModel.OnLoadSuccess += OnLoadSuccess;
			ViewModel.OnAuthenticationError += OnAuthenticationError;

			if (FakeNavigationBar != null)
			{
				FakeNavigationBar.BackButton.Clicked += OnBackClicked;
				FakeNavigationBar.CandleButton.Clicked += OnCandleClicked;
			}
		}

		protected override void OnDisappearing()
		{
			if (FakeNavigationBar != null)
			{
				FakeNavigationBar.TitleLabel.FadeTo(0, 200);
			}

			ViewModel.OnLoadStart -= OnLoadStart;
			ViewModel.OnLoadError -= OnLoadError;
			ViewModel.OnLoadSuccess -= OnLoadSuccess;
			ViewModel.OnAuthenticationError -= OnAuthenticationError;

			if (FakeNavigationBar != null)
			{
				FakeNavigationBar.BackButton.Clicked -= OnBackClicked;
				FakeNavigationBar.CandleButton.Clicked -= OnCandleClicked;
			}

			base.OnDisappearing();
		}

		#endregion

		#region event handlers

		private async void OnBackClicked(object sender, EventArgs args)
		{
			await Navigation.PopAsync();
		}

		private async void OnCandleClicked(object sender, EventArgs args)
		{
			
		}

		protected virtual async void OnFavoritesClicked(object sender, EventArgs args)
		{
			
		}

		#endregion

		#region event callbacks

		protected virtual async Task OnLoadStart()
		{
			ShowActivityIndicator();
		}

		protected virtual async Task OnLoadSuccess()
		{
			HideActivityIndicator();
		}

		protected virtual async Task OnLoadError(string title, string message)
		{
			HideActivityIndicator();
		}

		protected virtual async Task OnAuthenticationError(string title, string message)
		{
			HideActivityIndicator();

			// Account pages stay where they are; any other page leaves for the main page before
			// the alert.
			if (GetType() != typeof(Selbetra.Pages.Account.UserNotLoggedPage) &&
			    GetType() != typeof(Selbetra.Pages.Account.LoginPage) &&
			    GetType() != typeof(Selbetra.Pages.Account.ChangePasswordPage))
			{
				await PopToMainPage();
			}

			// The alert is shown after navigation, so it appears over the page the user ends up
			// on; it is raised from the app's navigation page, as this page may be off the stack.
			await Application.Current.MainPage.DisplayAlert(title, message, AppResources.OKButtonTitle);
		}

		#endregion

		#region navigation

		/// <summary>
		/// Pushed without animation, and every page below it is then removed, so the new main page
		/// is the stack's only entry.
		/// </summary>
		protected async Task PushToMainPageAndClearStack()
		{
			var nextPage = new MainPage();
			await Navigation.PushAsync(nextPage, animated: false);

			// Iterates over a copy because RemovePage changes NavigationStack during the loop.
			foreach (var page in new List<Page>(this.Navigation.NavigationStack))
			{
				if (page == nextPage)
				{
					break;
				}
				else
				{
					Navigation.RemovePage(page);
				}
			}
		}

		protected async Task PopToMainPage()
		{
			Page mainPage = null;

			// Searches from the bottom of the stack, so the lowest MainPage is chosen; if none is
			// found, a new one is pushed.
			foreach (var page in Navigation.NavigationStack)
			{
				if(page.GetType() == typeof(MainPage))
				{
					mainPage = page;
					break;
				}
			}

			if(mainPage == null)
			{
				mainPage = new MainPage();
			}

			await PopToOrPushPage(mainPage);
		}

		protected async Task PopToOrPushPage(Page page)
		{
			var stack = new List<Page>(Navigation.NavigationStack);
			// Reversed so the walk starts at the top. For stack [A, Main, B, this] and target
			// Main, this is skipped, B is removed, the loop stops at Main, and PopAsync then pops
			// this, leaving Main on top.
			stack.Reverse();

			if (!stack.Contains(page))
			{
				// A page not already on the stack is pushed instead.
				await Navigation.PushAsync(page);
				return;
			}

			foreach (var p in stack)
			{
				if (p != this)
				{
					if (p != page)
					{
						Navigation.RemovePage(p);
					}
					else
					{
						break;
					}
				}
			}

			// Pops this page itself, which the loop never removes.
			await Navigation.PopAsync();
		}

		#endregion

		#region loading

		protected virtual void ShowActivityIndicator()
		{
			UserDialogs.Instance.ShowLoading();
		}

		protected virtual void HideActivityIndicator()
		{
			UserDialogs.Instance.HideLoading();
		}

		#endregion

		#region utilities

		/// <summary>
		/// Writes to the session-wide bar model, so the page that appeared last sets the title.
		/// </summary>
		protected void SetPageTitle(string title)
		{
			SelbetraSession.Instance.BarViewModel.Title = title;
		}

		protected void SetPageContentIsSaintOrChurch(bool flag)
		{
			SelbetraSession.Instance.BarViewModel.ShowFavoritesIcon = flag;
		}

		#endregion
	}
}

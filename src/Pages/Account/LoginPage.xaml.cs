/*
 * Login screen that locks its inputs while a login loads and unlocks them on success or error. On
 * success it either goes to the main page and clears the navigation stack, or returns to the page
 * passed in at construction.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

using Selbetra.ViewModels.Account;

namespace Selbetra.Pages.Account
{
	public partial class LoginPage : BasePage<LoginPageViewModel>
	{
		/// <summary>
		/// Null means no return page, so a successful login goes to the main page instead.
		/// </summary>
		Page _returnPage;

		public LoginPage() : this(null)
		{
		}

		public LoginPage(Page page)
		{
			_returnPage = page;
			InitializeComponent();
		}

		async void LoginButtonTapped(object sender, EventArgs args)
		{
			await ViewModel.Login(ViewModel.Email, ViewModel.Password);
		}

		async void RecoverPasswordButtonTapped(object sender, EventArgs args)
		{
			await Navigation.PushAsync(new RecoverPasswordPage());
		}

		/// <summary>
		/// Toggles all four controls together, so no second login or recovery navigation can start
		/// mid-load.
		/// </summary>
		void SetUIEnabled(bool enabled)
		{
			EmailInput.IsEnabled = enabled;
			PasswordInput.IsEnabled = enabled;
			LoginButton.IsEnabled = enabled;
			RecoverButton.IsEnabled = enabled;
		}

		protected async override Task OnLoadStart()
		{
			await base.OnLoadStart();

			SetUIEnabled(false);
		}

		protected async override Task OnLoadSuccess()
		{
			await base.OnLoadSuccess();

			SetUIEnabled(true);

			if (_returnPage == null)
				await PushToMainPageAndClearStack();
			else
				await PopToOrPushPage(_returnPage);
		}

		protected override async Task OnLoadError(string title, string message) 
		{
			await base.OnLoadError(title, message);

			SetUIEnabled(true);

			DisplayAlert(title, message, AppResources.OKButtonTitle);
		}
	}
}

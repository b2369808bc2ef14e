/*
 * Drives a password-change screen: the button tap hands off to the view model, and the overridden
 * base-page hooks lock the three inputs and the button while work runs. Success returns to the
 * previous page, while an error clears the fields and shows an alert.
 */
using System;
using System.Threading.Tasks;
using Selbetra.Views.Common;
using Xamarin.Forms;

namespace Selbetra.Pages.Account
{
	public partial class ChangePasswordPage : BasePage<ViewModels.Account.ChangePasswordViewModel>
	{

		public ChangePasswordPage()
		{
			InitializeComponent();
		}

		async void ChangeButtonTapped(object sender, EventArgs args)
		{
			await ViewModel.ChangePassword();	
		}

		void SetUIEnabled(bool enabled)
		{
			OldPasswordInput.IsEnabled = enabled;
			PasswordInput.IsEnabled = enabled;
			ConfirmInput.IsEnabled = enabled;
			ChangeButton.IsEnabled = enabled;
		}

		protected override async Task OnLoadStart()
		{
			await base.OnLoadStart();

			SetUIEnabled(false);
		}

		protected override async Task OnLoadSuccess()
		{
			await base.OnLoadSuccess();

			SetUIEnabled(true);
		
			// Inputs are re-enabled before leaving this page after a successful change.
			await this.Navigation.PopAsync();
		}

		protected override async Task OnLoadError(string title, string message)
		{
			await base.OnLoadError(title, message);

			SetUIEnabled(true);

			// Clears all three password fields so the user must type them again after a failure.
			OldPasswordInput.Text = null;
			PasswordInput.Text = null;
			ConfirmInput.Text = null;

			await DisplayAlert(title, message, AppResources.OKButtonTitle);
		}
	}
}

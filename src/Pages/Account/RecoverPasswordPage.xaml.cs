/*
 * Screen for recovering a password. A tap asks the view model to recover, and the base page's load
 * hooks disable the email field and button while loading. When loading ends they re-enable both
 * and show an alert, and on success the page is also closed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Selbetra.ViewModels.Account;
using System.Threading.Tasks;
using Selbetra.Resources;

namespace Selbetra.Pages.Account {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class RecoverPasswordPage : BasePage<RecoverPasswordViewModel> {
		public RecoverPasswordPage () {
			InitializeComponent ();
		}

		async void RecoverPasswordButtonTapped (object sender, EventArgs args) {
			await ViewModel.Recover ();
		}

		void SetUIEnabled (bool enabled) {
			EmailInput.IsEnabled = enabled;
			RecoverButton.IsEnabled = enabled;
		}

		protected override async Task OnLoadStart () {
			await base.OnLoadStart ();

			SetUIEnabled (false);
		}

		protected override async Task OnLoadSuccess () {
			await base.OnLoadSuccess ();

			SetUIEnabled (true);

			await DisplayAlert (null, AppResources.ChangePasswordSuccessMessage, AppResources.OKButtonTitle);
			// The alert is awaited first, so the page is popped only after the user dismisses it.
			await Navigation.PopAsync ();
		}

		protected override async Task OnLoadError (string title, string message) {
			await base.OnLoadError (title, message);

			SetUIEnabled (true);

			await DisplayAlert (title, message, AppResources.OKButtonTitle);
		}
	}
}

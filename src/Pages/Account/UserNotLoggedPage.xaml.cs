/*
 * Screen for a user who is not signed in, offering a path to the login page or registration
 * through the view model. The inputs are switched off while a load runs and back on when it ends.
 * On success the app moves to the main page and clears the navigation stack. On failure the
 * password fields are cleared and an alert is shown.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.Settings;
using ModernHttpClient;

using Selbetra.Models;
using Selbetra.ViewModels.Account;

namespace Selbetra.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserNotLoggedPage : BasePage<UserNotLoggedPageViewModel>
    {

        /// <summary>
        /// Handed on to LoginPage; stays null when the parameterless constructor is used.
        /// </summary>
        Page _returnPage;

        public UserNotLoggedPage () : this (page: null)
        {

        }

        public UserNotLoggedPage(Page page)
        {
            _returnPage = page;
            InitializeComponent();
        }

        private async void LoginButtonTapped (object sender, EventArgs args)
        {
            await Navigation.PushAsync(new LoginPage(_returnPage));
        }

        private async void CreateButtonTapped (object sender, EventArgs args)
        {
            await ViewModel.RegisterUser();
        }

        private void SetUIEnabled(bool enabled)
        {
            EmailInput.IsEnabled = enabled;
            PasswordInput.IsEnabled = enabled;
            ConfirmInput.IsEnabled = enabled;
            LoginButton.IsEnabled = enabled;
            CreateButton.IsEnabled = enabled;
        }

        protected override async Task OnLoadStart()
        {
            await base.OnLoadStart();
            // Locks every input and both buttons so no second submit starts mid-load.
            SetUIEnabled(false);
        }

        protected override async Task OnLoadSuccess()
        {
            await base.OnLoadSuccess();
            SetUIEnabled(true);
            await PushToMainPageAndClearStack();
        }

        protected override async Task OnLoadError(string title, string message)
        {
            await base.OnLoadError(title, message);
            SetUIEnabled(true);
            // Both password fields are emptied so the user must retype them; the email is kept.
            PasswordInput.Text = null;
            ConfirmInput.Text = null;
            DisplayAlert(title, message, AppResources.OKButtonTitle);
        }

    }
}

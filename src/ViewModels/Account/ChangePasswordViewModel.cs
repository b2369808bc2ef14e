/*
 * Drives a password-change form. ChangePassword first checks that the new password and its
 * confirmation match, then raises OnLoadStart, sends the change for the current session's user,
 * and reports the outcome through OnLoadSuccess or OnLoadError. Each callback is optional and is
 * skipped when it is unset.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Selbetra.Session;
using Selbetra.Services;

namespace Selbetra.ViewModels.Account
{
	public class ChangePasswordViewModel : BaseViewModel
	{
		string _oldPassword;
		string _password;
		string _passwordConfirmation;

		public string OldPassword {
			get { return _oldPassword; }
			set { 
				_oldPassword = value;
				OnPropertyChanged ("OldPassword");
			}
		}
		public string Password {
			get { return _password; }
			set {
				_password = value;
				OnPropertyChanged ("Password");
			}
		}
		public string PasswordConfirmation {
			get { return _passwordConfirmation; }
			set {
				_passwordConfirmation = value;
				OnPropertyChanged ("PasswordConfirmation");
			}
		}

		public ChangePasswordViewModel ()
		{
			PageTitle = AppResources.E7APageTitle;
		}

		public async Task ChangePassword ()
		{
			// A mismatch returns here, before OnLoadStart, so no loading state is entered for
			// invalid input.
			if (await ValidateInputs () == false) {
				return;
			}

			if (OnLoadStart != null) {
				await OnLoadStart ();
			}

			try {
				// Sending PasswordConfirmation has the same effect as sending Password, because
				// ValidateInputs has just required the two to be equal.
				var result = await SelbetraClient.SetPassword (PasswordConfirmation, OldPassword, SelbetraSession.Instance.UserId);
				if (result.Ok) {
					if (OnLoadSuccess != null) {
						await OnLoadSuccess ();
					}
				} else {
					if (OnLoadError != null) {
						await OnLoadError ("", result.Message);
					}
				}
			} catch (Exception e) {
				if (OnLoadError != null) {
					await OnLoadError ("", e.Message);
				}
			}
		}

		public async Task<bool> ValidateInputs ()
		{
			if (!string.Equals (Password, PasswordConfirmation)) {
				if (OnLoadError != null) {
					await OnLoadError (null, AppResources.E4CreateError2);
				}
				return false;
			}

			return true;
		}
	}
}

/*
 * Registers a new account from the entered email and password. RegisterUser validates the fields,
 * creates the user and signs in with the same credentials. It then stores the session token, id
 * and email and credits the wallet with a promotional amount before raising OnLoadSuccess. A
 * failure at creation or at sign-in goes to OnLoadError with the server message.
 */
using System;
using System.Runtime.CompilerServices;
using Selbetra.Services;
using Selbetra.Session;
using System.Threading.Tasks;

namespace Selbetra.ViewModels.Account
{
	public class UserNotLoggedPageViewModel : BaseViewModel
	{
		/// <summary>
		/// Amount passed to ChargeWallet right after a successful registration and sign-in.
		/// </summary>
		protected const int FREE_CANDLES_PROMO_AMOUNT = 3;

		bool userOk;

		string _email;
		public string Email {
			get { return _email; }
			set {
				_email = value;
				OnPropertyChanged ("Email");
			}
		}

		string _password;
		public string Password {
			get { return _password; }
			set {
				_password = value;
				OnPropertyChanged ("Password");
			}
		}

		string _passwordConfirmation;
		public string PasswordConfirmation {
			get { return _passwordConfirmation; }
			set {
				_passwordConfirmation = value;
				OnPropertyChanged ("PasswordConfirmation");
			}
		}

		public UserNotLoggedPageViewModel ()
		{
			PageTitle = AppResources.E4PageTitle;
		}

		public async Task RegisterUser ()
		{
			// Invalid input returns before OnLoadStart, so no loading state is shown.
			if (await ValidateInputs () == false) {
				return;
			}

			if (OnLoadStart != null) {
				await OnLoadStart ();
			}

			try {
				var result = await SelbetraClient.CreateUser (Email, Password, "");

				if (result.Ok) {

					var login = await SelbetraClient.Authenticate (Email, Password);
					if (login.Ok) {
						SelbetraSession.Instance.SessionToken = login.ValidationToken;
						// The user id is parsed from the creation reply, not from the sign-in
						// reply.
						SelbetraSession.Instance.UserId = int.Parse (result.Value);
                        SelbetraSession.Instance.UserEmail = Email;
						
                        // This runs after the session has been filled in. If it throws, the catch
                        // reports an error and OnLoadSuccess is skipped, although the account
                        // already exists and is signed in.
                        await SelbetraClient.ChargeWallet (FREE_CANDLES_PROMO_AMOUNT);

                        if (OnLoadSuccess != null) {
							await OnLoadSuccess ();
						}
					} else {
						if (OnLoadError != null) {
							await OnLoadError ("", login.Message);
						}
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

		public bool LoginOk ()
		{
			return userOk;
		}

		public async Task<bool> ValidateInputs ()
		{
			// Blank fields are checked before the match, so an empty field gives E4CreateError1
			// even when the two passwords also differ.
			if (string.IsNullOrEmpty (Email) || string.IsNullOrEmpty (Password) || string.IsNullOrEmpty (PasswordConfirmation)) {
				if (OnLoadError != null) {
					await OnLoadError (null, AppResources.E4CreateError1);
				}
				return false;
			}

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

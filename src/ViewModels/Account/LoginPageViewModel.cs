/*
 * Signs a user in. Login authenticates the given credentials and, on success, stores the session
 * token, the numeric user id and the email in the shared session before raising OnLoadSuccess.
 * Server rejections and thrown exceptions both end in OnLoadError with the message.
 */
using System;
using System.Runtime.CompilerServices;
using Selbetra.Services;
using Selbetra.Session;
using System.Threading.Tasks;

namespace Selbetra.ViewModels.Account
{
	public class LoginPageViewModel : BaseViewModel
	{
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

		public LoginPageViewModel ()
		{
			PageTitle = AppResources.E5PageTitle;
		}

		/// <summary>
		/// Uses the email and password passed in as arguments, not the bound Email and Password
		/// properties.
		/// </summary>
		public async Task Login (string email, string password)
		{
			if (OnLoadStart != null) {
				await OnLoadStart ();
			}

			try {
				var result = await SelbetraClient.Authenticate (email, password);

				if (result.Ok) {
					SelbetraSession.Instance.SessionToken = result.ValidationToken;
					// result.Value must hold the user id as an integer string; otherwise int.Parse
					// throws and the catch reports it, after the token above has already been
					// stored.
					SelbetraSession.Instance.UserId = int.Parse (result.Value);
                    SelbetraSession.Instance.UserEmail = email;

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
	}
}

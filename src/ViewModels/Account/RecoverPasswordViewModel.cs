/*
 * Requests a password reset for the entered email and reports the server's answer: OnLoadSuccess
 * when the reply is Ok, otherwise OnLoadError with the message from the reply or the exception.
 */
using System;
using System.Runtime.CompilerServices;
using Selbetra.Services;
using System.Threading.Tasks;

namespace Selbetra.ViewModels.Account
{
	public class RecoverPasswordViewModel : BaseViewModel
	{
		string _email;
		public string Email {
			get { return _email; }
			set {
				_email = value;
				OnPropertyChanged ("Email");
			}
		}

		public RecoverPasswordViewModel ()
		{
			PageTitle = AppResources.E6PageTitle;
		}

		public async Task Recover ()
		{
			if (OnLoadStart != null) {
				await OnLoadStart ();
			}

			try {
				// Sends the bound Email property.
				var result = await SelbetraClient.ResetPassword (Email);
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
	}
}

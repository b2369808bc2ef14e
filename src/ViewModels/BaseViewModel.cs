using System;
using Selbetra.EventHandlers;
using Selbetra.Helpers;
using Selbetra.Services;
using Selbetra.Session;

using Xamarin.Forms;

namespace Selbetra.ViewModels
{
    /// <summary>
    /// Base for page view models. The load callbacks are public delegate fields the page assigns;
    /// each is null-checked before use.
    /// </summary>
    public abstract class BaseViewModel : IViewModel
    {
        private string _pageTitle;

        public OnLoadStartEventHandler OnLoadStart;
        public OnSuccessEventHandler OnLoadSuccess;
        public OnErrorEventHandler OnLoadError;
		public OnErrorEventHandler OnAuthenticationError;

        public string PageTitle
        {
            get
            {
                return _pageTitle;
            }

            set
            {
                _pageTitle = value;
                OnPropertyChanged("PageTitle");
            }
        }

        /// <summary>
        /// Treats any SelbetraHttpException as an authentication failure and clears the session
        /// first. With no OnAuthenticationError handler, nothing else is raised, not even
        /// OnLoadError. The handlers are not awaited.
        /// </summary>
        public virtual void HandleException(Exception e)
        {
            if (e is SelbetraHttpException)
            {
                SelbetraSession.Instance.ClearSessionData();
                if (OnAuthenticationError != null)
                {
					OnAuthenticationError("", e.Message);
					return;
                }
            }
			else if (OnLoadError != null)
			{
				OnLoadError("", e.Message);
			}
        }
    }

    public class BaseViewModelImpl : BaseViewModel
    {
        public BaseViewModelImpl ()
        {
        }
    }
}

/*
 * Exposes navigation bar state derived from the shared session, where a UserId of 0 means no
 * signed-in user.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Selbetra.Session;

namespace Selbetra.ViewModels
{
	public class NavigationBarViewModel : IViewModel
	{
		string _title;
		bool _showFavoritesIcon;

		public string Title {
			get { return _title; }
			set { 
				_title = value;
				OnPropertyChanged ("Title");
			}
		}

		public bool ShowFavoritesIcon {
			// The favorites icon needs both the flag and a signed-in user.
			get { return _showFavoritesIcon && SelbetraSession.Instance.UserId != 0; }
			set {
				_showFavoritesIcon = value;
				OnPropertyChanged ("ShowFavoritesIcon");
			}
		}

		public bool ShowLinkToFavorites {
			get { return SelbetraSession.Instance.UserId != 0; }
		}

		public string CandleIcon {
			get { 
				var session = SelbetraSession.Instance;
				if (session.UserId != 0 && session.HasCandles) {
					return "candlebadge";
				} else {
					return "candledisabled";
				}
			}
		}

		/// <summary>
		/// The session-based properties raise no notification of their own, so call this after
		/// sign-in, sign-out or a change in candles.
		/// </summary>
		public void UpdateNavigationUI ()
		{
			OnPropertyChanged ("ShowLinkToFavorites");
			OnPropertyChanged ("ShowFavoritesIcon");
			OnPropertyChanged ("CandleIcon");
		}
	}
}

/*
 * Holds the user's favorites for a list page. LoadFavorites fetches them into an observable
 * collection and marks the model as initialized. RemoveFavorite asks the server to unset one
 * favorite and removes it locally only when the reply is Ok. Optional callbacks run before the
 * request and after a successful removal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using System.Threading.Tasks;
using Selbetra.Platform;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Selbetra.Services;
using Selbetra.Session;
using Selbetra.Models.Objects;
using Selbetra.Models.Out;

namespace Selbetra.ViewModels
{
	public class FavoritesViewModel : BaseViewModel
	{
		/// <summary>
		/// Awaited before the server call, whatever the outcome of that call.
		/// </summary>
		public delegate Task WillRemoveFavoriteEventHandler (IHolyObjectPresentation toRemove);
		public delegate Task DidRemoveFavoriteEventHandler (IHolyObjectPresentation removed);

		public WillRemoveFavoriteEventHandler OnWillRemoveFavorite;
		public DidRemoveFavoriteEventHandler OnDidRemoveFavorite;

		ObservableCollection<IHolyObjectPresentation> _favorites;
		bool _initialized;

		public ObservableCollection<IHolyObjectPresentation> Favorites {
			get { return _favorites; }
			set { 
				_favorites = value;
				OnPropertyChanged ("Favorites");
				OnPropertyChanged ("NoFavorites");
			}
		}
		public bool Initialized {
			get { return _initialized; }
			set { 
				_initialized = value;
				OnPropertyChanged ("Initialized");
				OnPropertyChanged ("NoFavorites");
			}
		}
		/// <summary>
		/// False until the first load finishes, so an empty-state view does not appear during
		/// loading. After a failed first load, Favorites is null and this reports true.
		/// </summary>
		public bool NoFavorites {
			get { return _initialized && (Favorites == null || Favorites.Count == 0); }
		}

		public async Task LoadFavorites ()
		{
			if (OnLoadStart != null) {
				await OnLoadStart ();
			}

			try {
				var favorites = await SelbetraClient.GetFavorites (SelbetraSession.Instance.UserId);
				Favorites = new ObservableCollection<IHolyObjectPresentation> (favorites);
			} catch (Exception e) {
				HandleException (e);
			}
			// Set even when loading failed, which allows NoFavorites to become true.
			Initialized = true;
			if (OnLoadSuccess != null) {
				OnLoadSuccess ();
			}
		}

		public async Task RemoveFavorite (IHolyObjectPresentation favorite)
		{
			if (OnWillRemoveFavorite != null) {
				await OnWillRemoveFavorite (favorite);
			}
			try {
				var reply = await SelbetraClient.UnsetFavorite (favorite.Type, favorite.ObjectId, SelbetraSession.Instance.UserId);
				if (reply.Ok) {
					Favorites.Remove (favorite);
					// Removal notifies the collection's own observers, but NoFavorites is
					// computed, so its change is raised here.
					OnPropertyChanged ("Favorites");
					OnPropertyChanged ("NoFavorites");

					if (OnDidRemoveFavorite != null) {
						await OnDidRemoveFavorite (favorite);
					}
				}
			} catch (Exception e) {
				HandleException (e);
			}
		}
	}
}

/*
 * Feeds the confirmation screen for a candle and can switch between saint, place and prayer views.
 * SetDisplayType copies the title, text and image of the chosen view from Candle into bound
 * properties. LoadCandles runs only when no candle was passed in. It fetches the user's lit
 * candles, builds a Candela from the first one with its saint, church and first prayer, and then
 * reapplies the current display type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Selbetra.Models.Objects;
using Selbetra.Session;
using Selbetra.Services;
using Selbetra.Models.Out;
using System.Threading.Tasks;
using Selbetra.Helpers;

namespace Selbetra.ViewModels
{
	public class CandleConfirmationViewModel : BaseViewModel
	{
		HolyObjectType _displayType;

		Candela _candle;
		/// <summary>
		/// LoadCandles fills this with at most one candle.
		/// </summary>
		public List<Candela> candleList;
		string _titleText;
		string _contentText;
		string _imageUrl;
		DateTime _requestDate;
		TimeSpan _requestTime;

		public Candela Candle {
			get { return _candle; }
			set { 
				_candle = value;
				OnPropertyChanged ("Candle");
			}
		}
		public string TitleText {
			get { return _titleText; }
			set {
				_titleText = value;
				OnPropertyChanged ("TitleText");
				// A title change also refreshes SelbetraImage, so the image is re-read each time
				// the display type is applied.
				OnPropertyChanged ("SelbetraImage");
			}
		}
		public string ContentText {
			get { return _contentText; }
			set { 
				_contentText = value;
				OnPropertyChanged ("ContentText");
			}
		}
		public string ImageUrl {
			get { return _imageUrl; }
			set { 
				_imageUrl = value;
				OnPropertyChanged ("ImageUrl");
			}
		}
		public string SelbetraImage {
			get {
				if (Candle == null) {
					return null;
				}
				// Image name depends on quantity, for example quantity 5 gives "selbetra_5.png", so
				// an image must exist for each quantity offered.
				return "selbetra_" + Candle.Quantity + ".png";
			}
		}

		public CandleConfirmationViewModel ()
		{
		}

		/// <summary>
		/// The display type is applied at once. With the Saint default, the candle and its Saint
		/// must already be set here.
		/// </summary>
		public CandleConfirmationViewModel (Candela candle, HolyObjectType starterDisplayType = HolyObjectType.Saint)
		{
			Candle = candle;
			PageTitle = "";
			SetDisplayType (starterDisplayType);
		}

		public void SetDisplayType (HolyObjectType type)
		{
			_displayType = type;
			switch (type) {
			case HolyObjectType.Saint:
				TitleText = AppResources.E9SaintTitle;
				// Unlike the other cases, this one dereferences Candle and Candle.Saint directly,
				// so it throws when either is null.
				ContentText = Candle.GetResultText();
				ImageUrl = Candle.Saint.FullscreenImage;
				break;
			case HolyObjectType.Place:
				// Null-conditional access gives null texts, rather than an exception, for a candle
				// with no church or prayer.
				TitleText = Candle?.Church?.Title;
				ContentText = Candle?.Church?.Subtitle;
				ImageUrl = Candle?.Church?.FullscreenImage;
				break;
			case HolyObjectType.Prayer:
				TitleText = Candle?.Prayer?.Title;
				ContentText = Candle?.Prayer?.Text;
				ImageUrl = Candle?.Prayer?.FullscreenImage;

				break;
			}
		}

		public async Task LoadCandles ()
		{
			// When a candle already exists there is nothing to load, and no callback fires.
			if (Candle == null) {
				if (OnLoadStart != null) {
					await OnLoadStart ();
				}

				try {
					List<Candela> candles = new List<Candela> ();
					if (SelbetraSession.Instance.IsAuthenticated ()) {
						var history = await SelbetraClient.GetLitCandles (SelbetraSession.Instance.UserId);
						var saintCache = new Dictionary<int, Sanctus> ();
						var churchCache = new Dictionary<int, Ecclesia> ();
						// With no lit candles, success is raised and the method returns before
						// SetDisplayType, so the bound texts stay unset.
						if (history == null || history.Count == 0) {
							if (OnLoadSuccess != null) {
								await OnLoadSuccess ();
							}
							return;
						}

						// Only the first returned entry becomes a candle.
						var elem = history [0];

						Sanctus saint = null;
						saintCache.TryGetValue (elem.SaintId, out saint);
						Ecclesia church = null;
						churchCache.TryGetValue (elem.ChurchId, out church);

						try {
							if (saint == null) {
								saint = await SelbetraClient.GetSaint (elem.SaintId);
								saintCache.Add (elem.SaintId, saint);
							}

							if (church == null) {
								church = await SelbetraClient.GetChurch (elem.ChurchId);
								churchCache.Add (elem.ChurchId, church);
							}
						} catch (Exception) {
							// The candle is still built below; then the error goes on to OnLoadError.
							throw;
						} finally {
							Candela candle = new Candela (saint, church);
							candle.StartDate = TimeZoneInfo.ConvertTime (elem.StartDate, TimeZoneInfo.Local);
							// RequestDate comes from the same start date as StartDate.
							candle.RequestDate = TimeZoneInfo.ConvertTime (elem.StartDate, TimeZoneInfo.Local);
							candle.EndDate = elem.EndDate;
							candle.History = elem;
							// The prayer is the first one returned for the saint, or null when
							// none is returned or there is no saint.
							var prayer = candle.Saint == null ? null : await SelbetraClient.GetPagela (candle.Saint.SaintId);
							candle.Prayer = prayer?.Count > 0 ? prayer [0] : null;
							candles.Add (candle);
							Candle = candle;
						}
					}
					candleList = candles;
					// Reapplies the view kept in _displayType so that the texts come from the
					// newly loaded candle.
					SetDisplayType (_displayType);
				} catch (Exception e) {
					if (OnLoadError != null) {
						await OnLoadError ("", e.Message);
					}
				}
				// This is also raised after an error, so callers may see OnLoadError followed by
				// OnLoadSuccess.
				if (OnLoadSuccess != null) {
					await OnLoadSuccess ();
				}
			}
		}

		public DateTime RequestDate {
			get { return _requestDate; }
			set { 
				_requestDate = value;
				OnPropertyChanged ("RequestDate");
			}
		}

		public TimeSpan RequestTime {
			get { return _requestTime; }
			set {
				_requestTime = value;
				OnPropertyChanged("RequestTime");
			}
		}
	}
}

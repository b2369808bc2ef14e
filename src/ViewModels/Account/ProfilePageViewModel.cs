/*
 * Backs the profile page with the session email, the wallet balance and a history of past candles.
 * UpdateBalance fetches the balance and sets DidGetBalance, so the formatted value replaces the
 * placeholder. LoadCandles takes the newest entries of the user's candle history, looks up each
 * entry's saint through a cache that lasts one call, and wraps each entry in a Candela for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Selbetra.Session;
using Selbetra.Services;
using Selbetra.Models.Objects;
using System.Threading.Tasks;
using Selbetra.Models.Out;
using System.Linq;
using Selbetra.Helpers;
using System.Globalization;

namespace Selbetra.ViewModels.Account
{
	public class ProfilePageViewModel : BaseViewModel
	{
		protected const int HISTORY_MAX_ITEMS = 30;

		bool _didGetBalance;
		decimal _balance;
		List<Candela> _history;

		public bool DidGetBalance {
			get { return _didGetBalance; }
			set { 
				_didGetBalance = value;
				OnPropertyChanged ("DidGetBalance");
			}
		}
		public string Email {
            get { return SelbetraSession.Instance.UserEmail; }
        }

		public decimal Balance {
			get { return _balance; }
			set { 
				_balance = value;
				OnPropertyChanged ("Balance");
				OnPropertyChanged ("BalanceRepr");
			}
		}

		/// <summary>
		/// Shows "n/d" until a balance has been fetched. After that the balance is truncated to an
		/// integer and formatted with Portuguese culture, so 12.9 shows as "12".
		/// </summary>
		public string BalanceRepr {
			get {
				if (!_didGetBalance) {
					return "n/d";
				}
				return ((int)_balance).ToString("D", new CultureInfo("pt-PT"));
			}
		}

		public List<Candela> History {
			get { return _history; }
			set { 
				_history = value;
				OnPropertyChanged ("History");
			}
		}

		public ProfilePageViewModel ()
		{
			PageTitle = AppResources.E7PageTitle;
		}

		public async Task UpdateBalance ()
		{
			if (OnLoadStart != null) {
				await OnLoadStart ();
			}

			try {
				var balance = await SelbetraClient.GetBalance (SelbetraSession.Instance.UserId);
				DidGetBalance = true;
				Balance = balance;
			} catch (Exception e) {
				if (OnLoadError != null) {
					OnLoadError ("", e.Message);
				}
			}

			// This runs after either outcome, so an error is followed by OnLoadSuccess; neither
			// callback is awaited in this method.
			if (OnLoadSuccess != null) {
				OnLoadSuccess ();
			}
		}

		public async Task LoadCandles ()
		{
            try
            {
                var candles = new List<Candela>();
                if (SelbetraSession.Instance.IsAuthenticated())
                {
                    // Sorting by StartDate descending before Take keeps the most recent candles:
                    // of 45 entries, the oldest 15 are dropped.
                    var newestFirst = (await SelbetraClient.GetCandleHistory(SelbetraSession.Instance.UserId))
                        .OrderByDescending(o => o.StartDate);
                    var history = newestFirst.Take(HISTORY_MAX_ITEMS);

                    // Saves a repeated GetSaint call when several candles share a saint; the cache
                    // is rebuilt on each call.
                    var saintsCache = new Dictionary<int, Sanctus>();
                    foreach (var elem in history)
                    {
                        Sanctus saint = null;
                        saintsCache.TryGetValue(elem.SaintId, out saint);
                        try
                        {
                            if (saint == null)
                            {
                                saint = await SelbetraClient.GetSaint(elem.SaintId);
                                saintsCache.Add(saint.SaintId, saint);
                            }
                        }
                        catch (Exception)
                        {
                            // silent
                        }
                        finally
                        {
                                // This runs in finally, so a candle is added even when GetSaint
                                // fails; its saint is then null.
                                Candela candle = new Candela(saint, null);
                                // The start date is converted to local time for display, while
                                // EndDate keeps the value as received.
                                candle.StartDate = TimeZoneInfo.ConvertTime(elem.StartDate, TimeZoneInfo.Local);
                                candle.EndDate = elem.EndDate;
                                candle.SubtitleFlag = true;
                                candle.History = elem;
                                candles.Add(candle);
						}

						saint = null;
                    }
                    Utils.InitRepeaterCollection(candles);

                }
                // An unauthenticated session gets an empty list. Any exception thrown before this
                // point leaves History as it was.
                History = candles;
            }
            catch (Exception) {
                // silent
            }
		}
	}
}

/*
 * Collects a request to light a candle (quantity, requested date and time, and unit cost), and
 * LightCandle sends it to the server. The reply state is stored on Candle. A failed state goes to
 * OnLoadError and other states go to OnCandleLit. States other than insufficient funds also set
 * the session's candle timers and attach the saint's first prayer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Selbetra.Session;
using Selbetra.Services;
using Selbetra.Models.Objects;
using System.Threading.Tasks;
using Xamarin.Forms;
using Selbetra.Models.Out;
using Selbetra.EventHandlers;
using System.Linq;
using Selbetra.Models.In;

namespace Selbetra.ViewModels
{
	public class LightCandleViewModel : BaseViewModel
	{
		Candela _candle;
		int _quantity;
		int _selectedIndex;
		DateTime _requestDate;
		TimeSpan _requestTime;
		decimal _unitCost;
		/// <summary>
		/// This list is static, so all instances share it. Each Candle assignment appends to it,
		/// including the null set by the parameterless constructor.
		/// </summary>
		public static List<Candela> listCandle = new List<Candela> ();
		public OnCandleSuccessEventHandler OnCandleLit;
		public Candela Candle {
			get { return _candle; }
			private set { 
				_candle = value;
				OnPropertyChanged ("Candle");
				put ();
                PageTitle = AppResources.E8PageTitle;
            }
		}

        //        inserir na lista
        public void put()
        {
			listCandle.Add(Candle);
        }
		public int Quantity {
			get {
				return _quantity;
			}
			set {
				_quantity = value;
				OnPropertyChanged ("Quantity");
				OnPropertyChanged ("TotalCost");
			}
		}

		public int SelectedIndex {
			get { return _selectedIndex; }
			set { 
				_selectedIndex = value;
				OnPropertyChanged ("SelectedIndex");
				// The picker index is zero-based, so index 0 means one candle.
				Quantity = _selectedIndex + 1;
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
				OnPropertyChanged ("RequestTime");
			}
		}

		public decimal UnitCost {
			get { return _unitCost; }
			set {
				_unitCost = value;
				OnPropertyChanged ("UnitCost");
				OnPropertyChanged ("TotalCost");
			}
		}

		public string TotalCost {
			// Formatted in the current culture with at most one decimal: 3 candles at 1.5 give
			// "4.5", and 2 at 1 give "2".
			get { return String.Format ("{0:0.#}", _quantity * _unitCost); }
		}

		public LightCandleViewModel () : this (null)
		{
		}

		public LightCandleViewModel (Candela candela)
		{
			Candle = candela;
		}

		public async Task GetUnitCost ()
		{
			try {
				UnitCost = await SelbetraClient.GetCost ();
			} catch (Exception e) {
				if (OnLoadError != null) {
					await OnLoadError ("", e.Message);
				}
			}
		}

		public async Task LightCandle ()
		{
			if (OnLoadStart != null) {
				await OnLoadStart ();
			}

			try {
                DateTime now = DateTime.Now;

				// Combines the date part of RequestDate with the time of RequestTime; fractional
				// seconds are dropped.
				DateTime requestDate = new DateTime (RequestDate.Year, RequestDate.Month, RequestDate.Day, RequestTime.Hours, RequestTime.Minutes, RequestTime.Seconds);
				// Minutes until the request, floored at 0: a request 90 minutes ahead gives 90,
				// and a past one gives 0.
				int offset = Math.Max ((int)(requestDate - now).TotalMinutes, 0);

				// Needs a Candle with both Saint and Church; a null one throws, and the catch
				// reports it.
				var result = await SelbetraClient.FireCandle (Candle.Saint.SaintId, Candle.Church.PlaceId, offset, Quantity, SelbetraSession.Instance.UserId);

				Candle.RequestDate = requestDate;
				Candle.State = result.State;
				Candle.Quantity = Quantity;

				if (result.State == FireCandleOut.ReplyState.Failed) {
					if (OnLoadError != null) {
						await OnLoadError ("", AppResources.E8ErrorMessage);
					}
				} else {
					if (result.State != FireCandleOut.ReplyState.InsufficientFunds) {
						// The timers run from now until the offset plus 30 minutes, stored as UTC
						// ticks.
						SelbetraSession.Instance.SetCandleTimers (DateTime.UtcNow.Ticks, DateTime.UtcNow.AddMinutes (offset + 30).Ticks);
						try {
							var prayer = await SelbetraClient.GetPagela (Candle.Saint.SaintId);
							Candle.Prayer = prayer?.Count > 0 ? prayer[0] : null;
						} catch (Exception) {
							// massive silent
						}
					}

					// Insufficient funds still reaches OnCandleLit, which receives the state.
					if (OnCandleLit != null) {
						await OnCandleLit (result.State);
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

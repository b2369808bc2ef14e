using System;
using Selbetra.ViewModels;
using Xamarin.Forms;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Selbetra.Session
{
	/// <summary>
	/// Process-wide singleton; every session value except HasCandles lives in CrossSettings, so it
	/// survives app restarts.
	/// </summary>
	public sealed class SelbetraSession
	{
		public const string ST_USER_ID = "user_id";
		public static readonly int ST_USER_ID_DEFAULT = 0;

		public const string ST_USER_EMAIL = "user_email";
		public static readonly string ST_USER_EMAIL_DEFAULT = null;

		public const string ST_USER_TOKEN = "user_token";
		public static readonly string ST_USER_TOKEN_DEFAULT = null;

		public const string ST_MIN_CANDLE_DATE = "min_date";
		/// <summary>
		/// MaxValue means "no candle yet", so any real min date passed to SetCandleTimers replaces
		/// it.
		/// </summary>
		public static readonly long ST_MIN_CANDLE_DATE_DEFAULT = Int64.MaxValue;

		public const string ST_MAX_CANDLE_DATE = "max_date";
		/// <summary>
		/// Zero is older than any real tick count, so with no candle the check in SetupCandleTimers
		/// sees the candle as already out.
		/// </summary>
		public static readonly long ST_MAX_CANDLE_DATE_DEFAULT = 0;

		private bool _hasCandles = false;
		private NavigationBarViewModel _barViewModel;

		private static readonly SelbetraSession instance = new SelbetraSession ();

		private static ISettings AppSettings {
			get {
				return CrossSettings.Current;
			}
		}
			
		public string SessionToken {
			get {
				return AppSettings.GetValueOrDefault (ST_USER_TOKEN, ST_USER_TOKEN_DEFAULT);
			}
			set {
				AppSettings.AddOrUpdateValue (ST_USER_TOKEN, value);
				// Setting the token refreshes the navigation bar; the email setter does not.
				this.BarViewModel.UpdateNavigationUI ();
			}
		}

		public int UserId {
			get {
				return AppSettings.GetValueOrDefault (ST_USER_ID, ST_USER_ID_DEFAULT);
			}
			set {
				AppSettings.AddOrUpdateValue (ST_USER_ID, value);
				this.BarViewModel.UpdateNavigationUI ();
			}
		}

		public string UserEmail {
			get {
				return AppSettings.GetValueOrDefault (ST_USER_EMAIL, ST_USER_EMAIL_DEFAULT);
			}
			set {
				AppSettings.AddOrUpdateValue (ST_USER_EMAIL, value);
			}
		}

		private long MinCandleDate {
			get {
				return AppSettings.GetValueOrDefault (ST_MIN_CANDLE_DATE, ST_MIN_CANDLE_DATE_DEFAULT);
			}
			set {
				AppSettings.AddOrUpdateValue (ST_MIN_CANDLE_DATE, value);
			}
		}

		private long MaxCandleDate {
			get {
				return AppSettings.GetValueOrDefault (ST_MAX_CANDLE_DATE, ST_MAX_CANDLE_DATE_DEFAULT);
			}
			set {
				AppSettings.AddOrUpdateValue (ST_MAX_CANDLE_DATE, value);
			}
		}

		public bool HasCandles {
			get {
				return _hasCandles;
			}
			set {
				_hasCandles = value;
				this.BarViewModel.UpdateNavigationUI ();
			}
		}

		/// <summary>
		/// Created lazily because the constructor runs SetupCandleTimers, whose HasCandles setter
		/// needs this view model.
		/// </summary>
		public NavigationBarViewModel BarViewModel {
			get { 
				if (_barViewModel == null) {
					_barViewModel = new NavigationBarViewModel ();
				}
				return _barViewModel;
			}
		}

		private SelbetraSession ()
		{
			// Start the timers
			this.SetupCandleTimers ();
		}

		public static SelbetraSession Instance {
			get {
				return instance;
			}
		}

		private void SetupCandleTimers ()
		{
			// Compared against MaxCandleDate, so stored dates must be UTC ticks too.
			long now = DateTime.UtcNow.Ticks;

			// If we are still between the wick time span, show the wick icon.
			if (now <= this.MaxCandleDate) {
				this.HasCandles = true;
				// Start a timer so the icon will be removed when the wick time span ends; a window
				// widened since then is left to the timer of the call that widened it.
				long max = this.MaxCandleDate;
				Device.StartTimer (TimeSpan.FromTicks( this.MaxCandleDate - now), () => { 
					if (this.MaxCandleDate == max) {
						this.HasCandles = false;
					}
					return false; 
				});
			} else {
				this.HasCandles = false;
			}
		}

		/// <summary>
		/// Widens the stored window only; a smaller max never shortens a running candle. Each call
		/// starts a fresh timer; an earlier timer that fires inside a widened window leaves
		/// HasCandles set.
		/// </summary>
		public void SetCandleTimers (long min, long max)
		{
			// If the current min date already ended, StartTimer will do nothing, but will return the wick icon if needed.
			if (min < this.MinCandleDate) {
				this.MinCandleDate = min;
			}
			// If we already are in the last wick date, the timer will re-start, preventing it from turning off.
			if (max > this.MaxCandleDate) {
				this.MaxCandleDate = max;
			}
			this.SetupCandleTimers ();
		}

		public bool IsAuthenticated ()
		{
			// Both a token and a positive user id are needed; ClearSessionData sets the id to -1,
			// which fails this check.
			return (this.SessionToken != null) && (this.UserId > 0);
		}

		public void ClearSessionData ()
		{
			this.SessionToken = null;
			this.UserEmail = null;
			this.UserId = -1;
			// Restores the "no candle" defaults so the next SetCandleTimers call replaces both
			// dates.
			this.MinCandleDate = Int64.MaxValue;
			this.MaxCandleDate = 0;
			this.HasCandles = false;
		}
	}
}

/*
 * Backs the in-app purchase page: store products, the candle balance and the cost of one candle.
 * Loading and buying only start work on the platform's IInAppProvider. Results come back through
 * MessagingCenter messages subscribed in the constructor; these fill Products, refresh the balance
 * after a finished transaction and raise OnLoadSuccess or OnLoadError. HasBalance and
 * NotEnoughCandles compare the balance with the unit cost once a balance is known.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Selbetra.Platform;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Selbetra.Services;
using Selbetra.Session;
using System.Globalization;

namespace Selbetra.ViewModels
{
	public class InAppPurchasePageViewModel : BaseViewModel
	{
		List<ProductWrapper> _products;
		bool _didGetBalance;
		decimal _balance;
		decimal _unitCost;

		/// <summary>
		/// Setting the list also notifies Product0 to Product4, which read fixed positions in it.
		/// </summary>
		public List<ProductWrapper> Products {
			get { return _products; }
			set { 
				_products = value;
				OnPropertyChanged("Products");
				OnPropertyChanged("Product0");
				OnPropertyChanged("Product1");
				OnPropertyChanged("Product2");
				OnPropertyChanged("Product3");
				OnPropertyChanged("Product4");
			}
		}
		/// <summary>
		/// Fixed slot for the page; it is null when fewer than one product has arrived, and the
		/// slots below work the same way.
		/// </summary>
		public ProductWrapper Product0 {
			get {
				if (Products?.Count > 0) {
					return Products[0];
				}
				return null;
			}
		}
		public ProductWrapper Product1 {
			get {
				if (Products?.Count > 1) {
					return Products[1];
				}
				return null;
			}
		}
		public ProductWrapper Product2 {
			get {
				if (Products?.Count > 2) {
					return Products[2];
				}
				return null;
			}
		}
		public ProductWrapper Product3 {
			get {
				if (Products?.Count > 3) {
					return Products[3];
				}
				return null;
			}
		}
		public ProductWrapper Product4 {
			get {
				if (Products?.Count > 4) {
					return Products[4];
				}
				return null;
			}
		}
		public bool DidGetBalance {
			get { return _didGetBalance; }
			set {
				_didGetBalance = value;
				OnPropertyChanged("DidGetBalance");
			}
		}
		public decimal Balance {
			get { return _balance; }
			set { 
				_balance = value;
				OnPropertyChanged("Balance");
				OnPropertyChanged("BalanceRepr");
				OnPropertyChanged("HasBalance");
				OnPropertyChanged("NotEnoughCandles");
			}
		}
		/// <summary>
		/// Shows the placeholder "n/d" until a balance is fetched, then the balance truncated to an
		/// integer; for example, 7.6 shows as "7".
		/// </summary>
		public string BalanceRepr {
			get {
				if (!_didGetBalance) {
					return "n/d";
				}
				return ((int) _balance).ToString("D", new CultureInfo("pt-PT"));
			}
		}
		public decimal UnitCost {
			get { return _unitCost; }
			set {
				_unitCost = value;
				OnPropertyChanged("UnitCost");
				OnPropertyChanged("HasBalance");
				OnPropertyChanged("NotEnoughCandles");
			}
		}
		/// <summary>
		/// Both flags are false until a balance is fetched. With a balance of 2 and a cost of 3,
		/// only NotEnoughCandles is true; with a balance of 3, only HasBalance is true.
		/// </summary>
		public bool HasBalance {
			get { return _didGetBalance && _balance >= _unitCost; }
		}
		public bool NotEnoughCandles {
			get { return _didGetBalance && _balance < _unitCost; }
		}

		public InAppPurchasePageViewModel ()
		{
			PageTitle = AppResources.E10PageTitle;

			// This instance is the subscriber. The null source argument accepts messages from any
			// IInAppProvider.
			MessagingCenter.Subscribe<IInAppProvider, IDictionary<string, ProductWrapper>> (this, PlatformConstants.DidReceiveProductsNotification, async (sender, arg) => {
				
				// Slot order follows the order in which the dictionary enumerates its values.
				Products = new List<ProductWrapper>(arg.Values);
				if (OnLoadSuccess != null) {
					await OnLoadSuccess();
				}
			}, null);

			MessagingCenter.Subscribe<IInAppProvider, string> (this, PlatformConstants.DidFailToReceiveProductsNotification, async (sender, arg) => {

				if (OnLoadError != null) {
					await OnLoadError("", arg);
				}
			}, null);

			// The bool payload is ignored: any finished transaction triggers a balance refresh and
			// then success.
			MessagingCenter.Subscribe<IInAppProvider, bool> (this, PlatformConstants.DidFinishTransactionNotification, async (sender, arg) => {

				await UpdateBalance();
				if (OnLoadSuccess != null) {
					await OnLoadSuccess();
				}
			}, null);
		}

		public async Task LoadProducts ()
		{
			if (OnLoadStart != null) {
				await OnLoadStart();
			}

			try {				
				// This only starts the request for five product identifiers. Success comes from
				// the products message, so OnLoadSuccess is not raised here.
				DependencyService.Get<IInAppProvider> ().LoadProductsWithIdentifiers (new List<string> { "com.drariria.selbetra.001c", "com.drariria.selbetra.05c", "com.drariria.selbetra.10c", "com.drariria.selbetra.20c", "com.drariria.selbetra.50c" });
			} catch (Exception e) {
				if (OnLoadError != null) {
					await OnLoadError("", e.Message);
				}
			}
		}

		public async Task PurchaseProduct (ProductWrapper product, int quantity)
		{
			if (OnLoadStart != null) {
				await OnLoadStart();
			}

			try {				
				// Completion is reported by the transaction message, which refreshes the balance.
				DependencyService.Get<IInAppProvider> ().PurchaseProduct (product, quantity);
			} catch (Exception e) {
				if (OnLoadError != null) {
					await OnLoadError("", e.Message);
				}
			}
		}

		public async Task UpdateBalance ()
		{
			try {
				var balance = await SelbetraClient.GetBalance (SelbetraSession.Instance.UserId);
				DidGetBalance = true;
				Balance = balance;

				// The balance is set before the cost is fetched, so a failure here leaves the new
				// balance compared against the old UnitCost.
				var cost = await SelbetraClient.GetCost ();
				UnitCost = cost;
			} catch (Exception e) {
				if (OnLoadError != null) {
					await OnLoadError("", e.Message);
				}
			}
		}
	}
}

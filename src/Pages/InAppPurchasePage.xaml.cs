/*
 * Runs the in-app purchase screen: each time it appears it refreshes the balance, then loads
 * products, and a tapped item buys its bound product.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Selbetra.Platform;
using Selbetra.ViewModels;

namespace Selbetra.Pages
{
	public partial class InAppPurchasePage : BasePage <InAppPurchasePageViewModel>
	{
		public InAppPurchasePage ()
		{
			InitializeComponent ();
		}

		protected override async void OnAppearing ()
		{
			base.OnAppearing ();
			await ViewModel.UpdateBalance ();
			await ViewModel.LoadProducts ();
		}

		public async void DidTapProduct(object sender, EventArgs args){
			var senderBindableObject = sender as BindableObject;
			if (senderBindableObject != null) {
				var product = senderBindableObject.BindingContext as ProductWrapper;
				// The purchase quantity is fixed at one per tap; taps whose sender is not a
				// BindableObject are ignored.
				await ViewModel.PurchaseProduct (product, 1);
			}
		}
	}
}

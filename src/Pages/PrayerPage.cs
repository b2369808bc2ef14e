/*
 * Shows the prayer screen from compiled XAML, driven by a candle-confirmation view model supplied
 * by the caller.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Selbetra.Views;
using Selbetra.ViewModels;
using Selbetra.Services;

namespace Selbetra.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrayerPage : BasePage<CandleConfirmationViewModel>
	{
		public PrayerPage (CandleConfirmationViewModel vm) : base(vm)
		{
			InitializeComponent ();
			// Sets the title on the caller's view model object itself, not on a copy.
			vm.PageTitle = AppResources.PrayerTitle;
		}
	}
}

/*
 * Help tab page with an embedded video: the web view's source is set each time the page appears
 * and emptied each time it disappears.
 */
using Selbetra.Resources;
using Selbetra.Services;
using Selbetra.ViewModels;
using Xamarin.Forms;

namespace Selbetra.Pages
{
    public partial class SelbetraHelpPage : SelbetraTabbedPage<BaseViewModelImpl>
    {
        protected override void OnDisappearing()
        {
            // Emptying the source unloads the video while the page is hidden; OnAppearing loads it
            // again on the next visit.
            VideoWebView.Source = "";
            base.OnDisappearing();
        }

        public SelbetraHelpPage()
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);

			SelectedTab = Views.SelbetraTabBar.SelectedTabEnum.Help;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();  
            VideoWebView.Source = "https://www.youtube.com/embed/06x0H6_2AvQ?rel=0&amp";
        }

    }
}

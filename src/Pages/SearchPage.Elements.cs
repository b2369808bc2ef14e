using Selbetra.ViewModels;
using Selbetra.Views;
using Selbetra.Views.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Selbetra.Pages 
{
    public partial class SearchPage : SelbetraTabbedPage<SearchPageViewModel>
    {
        /// <summary>
        /// These are assigned by InitializeComponent and are null until it runs. Only the tab bar
        /// is registered in the name scope.
        /// </summary>
        SelbetraTabBar TabBar;
        CustomButton NearbyButton;
        StackLayout SaintChurchToggle;
        Image TypeSwitch;
        StackLayout GridSelection;
        Image ViewModeSwitch;
        Grid Wrapper;
        Grid ListContainer;
        ListView List;
        Grid MapContainer;
        NativeMap Map;
    }
}

using Selbetra.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Selbetra.Pages 
{
    public partial class SearchPage : SelbetraTabbedPage<SearchPageViewModel>
    {
    }
}

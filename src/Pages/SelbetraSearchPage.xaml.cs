using Acr.UserDialogs;
using Selbetra.ViewModels;
using Selbetra.Views;
using Selbetra.Views.Common;
using Xamarin.Forms.Maps;

namespace Selbetra.Pages
{
    /// <summary>
    /// Adds no members to SelbetraPage, only the IPageCycleAware contract.
    /// </summary>
    public abstract class SelbetraTabbedPage<T> : SelbetraPage<T>, IPageCycleAware where T : BaseViewModel
    {
        public SelbetraTabbedPage ()
        {
        }
    }
}

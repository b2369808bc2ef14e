/*
 * A confirmation page shows a cropped detail image and, when the share button is touched, sends
 * the user's text plus a banner built from the candle's saint and church to a platform-supplied
 * Facebook sharing service. The banner's title, subtitle and image all come from the view model's
 * Candle at the moment of sharing.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Selbetra.Resources;
using Selbetra.ViewModels;
using FFImageLoading.Work;
using Selbetra.Platform;
using FFImageLoading.Transformations;

namespace Selbetra.Pages
{
    public partial class FacebookSharePage : BasePage<CandleConfirmationViewModel>
    {
        private CandleConfirmationViewModel vm;

        public FacebookSharePage(CandleConfirmationViewModel vm) : base(vm)
        {
            this.vm = vm;
            // DetailImage exists only after this call, so the transformation below must follow it.
            InitializeComponent();

            DetailImage.Transformations = new System.Collections.Generic.List<ITransformation> {
                new CropTransformation(0, 0, -LayoutResources.DetailImageHeight, 1, 1) 
            };

            vm.PageTitle = AppResources.E15PageTitle;
       
        }


        async void OnShareTouched(object sender, EventArgs args)
        {
            string bannerText = string.Empty;
            string bannerSubText = string.Empty;
            string bannerBackgroundImageUrl = string.Empty;

            // Without a saint there is no banner to build, so nothing is shared and Church is
            // never read.
            if (ViewModel.Candle.Saint == null)
                return;

            // Elements of this search type take their banner image from the saint and their
            // subtitle from the church's Name, whatever kind of church the candle holds.
            if (ViewModel.Candle.Saint is Models.Out.SaintSearchOutElement)
            {
                // The cast reads the search element's own Name and BannerImage members rather than
                // those seen through the Saint property's declared type.
                bannerText = ((Models.Out.SaintSearchOutElement)ViewModel.Candle.Saint).Name;
                bannerSubText = ViewModel.Candle.Church.Name;
                bannerBackgroundImageUrl = ((Models.Out.SaintSearchOutElement)ViewModel.Candle.Saint).BannerImage;
            }
            else
            {
                bannerText = ViewModel.Candle.Saint.Name;
                bannerSubText = ViewModel.Candle.Church.Name;
                bannerBackgroundImageUrl = ViewModel.Candle.Saint.BannerImage;
            }
                
            // The page itself is passed as the last argument, alongside the typed share text and a
            // fixed link.
            DependencyService.Get<IFacebookSDK>().Share(ShareText.Text, "http://www.share-site.example",bannerBackgroundImageUrl,bannerText,bannerSubText,this);
          

        }
    }
}

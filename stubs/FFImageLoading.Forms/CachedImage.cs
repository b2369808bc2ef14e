// Stand-in for the FFImageLoading.Forms package (Xamarin.FFImageLoading.Forms), which no registry here
// serves: only the members the app calls. A CachedImage is a Xamarin.Forms Image that also carries the
// caching, retry and transformation settings the pages give it; no image is decoded here.
using System;
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public TimeSpan? CacheDuration { get; set; }

        public int RetryCount { get; set; }

        public int RetryDelay { get; set; }

        public bool DownsampleToViewSize { get; set; }

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();
    }

    public static class CachedImageEvents
    {
        public class SuccessEventArgs : EventArgs
        {
        }
    }
}

using Selbetra.Pages;
using System;

namespace Selbetra {
    public class App : Xamarin.Forms.Application
    {
        public App()
        {
            if (Xamarin.Forms.Device.OS == Xamarin.Forms.TargetPlatform.iOS || Xamarin.Forms.Device.OS == Xamarin.Forms.TargetPlatform.Android)
            {
                System.Globalization.CultureInfo ci =
                    Xamarin.Forms.DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                // AppResources.Culture must be set before any page reads a resource string, so
                // this runs before MainPage is built; on other platforms it stays null and lookups
                // use the thread's UI culture.
                AppResources.Culture = ci;
                Xamarin.Forms.DependencyService.Get<ILocalize>().SetLocale(ci);
            }
            // Pages and code-built templates look this converter up in the application's resources.
            Resources = new Xamarin.Forms.ResourceDictionary ();
            Resources.Add ("InverseBoolConverter", new Converters.InverseBoolConverter ());
            // Transparent bar colours let the page background show through, so white bar text is
            // set to stay readable.
            MainPage =
                new Xamarin.Forms.NavigationPage(new MainPage())
                {
                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                    BarBackgroundColor = Xamarin.Forms.Color.Transparent,
                    BarTextColor = Xamarin.Forms.Color.White
                };
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }



        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        public static Xamarin.Forms.Size ScreenSize;

        public class PlatformCulture
        {
            /// <summary>
            ///     Constructor
            /// </summary>
            /// <param name="platformCultureString">
            ///     The platform culture as a string. For example, an iPhone in the
            ///     US sents en_US, while an Android might send en-US. Both are
            ///     acceptable.
            /// </param>
            public PlatformCulture(string platformCultureString)
            {
                // Null or empty input throws instead of yielding an empty language code.
                if (string.IsNullOrEmpty(platformCultureString))
                {
                    throw new ArgumentException("Expected culture identifier", "platformCultureString");
                }

                // .NET expects dash, not underscore
                PlatformString = platformCultureString.Replace("_", "-");
                // Only a dash after the first character splits: "en-US" gives language "en" and
                // locale "US", while "-US" keeps the whole string as the language with an empty
                // locale.
                if (PlatformString.IndexOf("-", StringComparison.Ordinal) > 0)
                {
                    var parts = PlatformString.Split('-');
                    LanguageCode = parts[0];
                    // Only the first two parts are kept, so "zh-Hans-CN" gives locale "Hans" and
                    // drops "CN".
                    LocaleCode = parts[1];
                }
                else
                {
                    LanguageCode = PlatformString;
                    LocaleCode = "";
                }
            }

            public string PlatformString { get; private set; }
            public string LanguageCode { get; private set; }
            public string LocaleCode { get; private set; }


            public override string ToString()
            {
                return PlatformString;
            }

        }
    }
}

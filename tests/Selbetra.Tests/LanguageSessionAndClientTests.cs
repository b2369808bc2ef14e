/*
 * Covers what lies below the pages. App.PlatformCulture's parsing of platform locale names, then
 * language choice and a persisted session in a separate host process started by Phone.RunHost,
 * then SelbetraClient's calls used directly. A host run takes a script of numbered taps and typed
 * text plus a LANG value, and state is carried between runs only through the settings file passed
 * to them.
 */
using Selbetra.Models.Out;
using Selbetra.Services;
using Selbetra.Session;
using Xunit;

namespace Selbetra.Tests
{
    public class LanguageSessionAndClientTests
    {
        [Fact]
        public void The_platform_culture_splits_language_and_locale_as_documented()
        {
            var us = new App.PlatformCulture("en_US");
            // An underscore splits language from locale, and ToString joins them with a dash.
            Assert.Equal(("en", "US", "en-US"), (us.LanguageCode, us.LocaleCode, us.ToString()));
            var dash = new App.PlatformCulture("-US");
            // With nothing before the dash there is no split: the whole text is the language and
            // the locale is empty.
            Assert.Equal(("-US", ""), (dash.LanguageCode, dash.LocaleCode));
            var chinese = new App.PlatformCulture("zh-Hans-CN");
            // With three parts only the first two are kept.
            Assert.Equal(("zh", "Hans"), (chinese.LanguageCode, chinese.LocaleCode));
            Assert.Throws<ArgumentException>(() => new App.PlatformCulture(""));
        }

        [Fact]
        public void A_portuguese_phone_shows_the_portuguese_texts_and_gets_the_servers_messages_in_portuguese()
        {
            var email = Phone.NewEmail();
            new Phone().SignUp(email);

            var settings = Path.GetTempFileName();
            // The script signs up with an address already registered, so the server's refusal must
            // also come back in Portuguese.
            var output = Phone.RunHost(settings, "tap 4\ntype 5 " + email + "\ntype 6 pw\ntype 7 pw\ntap 8\n", "pt_PT.UTF-8");
            Assert.Contains("Santos do dia", output);
            Assert.Contains("Igrejas perto de si", output);
            Assert.Contains("CRIAR CONTA", output);
            Assert.Contains("Este email já está registado.", output);

            output = Phone.RunHost(settings, "tap 4\n", "it_IT.UTF-8");
            Assert.Contains("Santi del giorno", output);
            // Italian gets its own texts, while German falls back to English.
            output = Phone.RunHost(settings, "show\n", "de_DE.UTF-8");
            Assert.Contains("Saints of the day", output);
        }

        [Fact]
        public void The_session_survives_a_restart_of_the_app_with_its_candle_badge()
        {
            var settings = Path.GetTempFileName();
            var email = Phone.NewEmail();
            // The first run signs up and goes on to a candle. The second run, given the same
            // settings file, opens the profile still signed in and shows the badge.
            Phone.RunHost(settings, $"tap 4\ntype 5 {email}\ntype 6 pw\ntype 7 pw\ntap 8\ntap 23\ntap 9\ntap 17\n");

            var output = Phone.RunHost(settings, "tap 4\n");
            Assert.Contains("[candlebadge]", output);
            Assert.Contains("== ProfilePage | title: Profile", output);
            Assert.Contains("label: " + email, output);
        }

        [Fact]
        public async Task The_client_creates_an_account_signs_in_reads_the_balance_and_searches()
        {
            var email = Phone.NewEmail();
            var created = await SelbetraClient.CreateUser(email, "pw");
            var login = await SelbetraClient.Authenticate(email, "pw");
            Assert.True(created.Ok && login.Ok);
            // Creating and signing in both return the same user ID in Value.
            Assert.Equal(created.Value, login.Value);
            Assert.False((await SelbetraClient.Authenticate(email, "other")).Ok);

            SelbetraSession.Instance.ClearSessionData();
            // With the session cleared, a call that needs it throws SelbetraHttpException.
            await Assert.ThrowsAsync<SelbetraHttpException>(() => SelbetraClient.SetFavorite(HolyObjectType.Place, 1, int.Parse(login.Value)));

            SelbetraSession.Instance.SessionToken = login.ValidationToken;
            SelbetraSession.Instance.UserId = int.Parse(login.Value);
            // An account made through the client alone starts at 0, unlike the 3 shown after the
            // app's sign-up.
            Assert.Equal(0m, await SelbetraClient.GetBalance(SelbetraSession.Instance.UserId));
            Assert.Contains(await SelbetraClient.SearchChurch("fat"), c => c.Name == "Santuário de Fátima");
        }

        [Fact]
        public async Task The_api_calls_no_page_makes_work_against_the_server()
        {
            var email = Phone.NewEmail();
            var created = await SelbetraClient.CreateUser(email, "pw");
            var login = await SelbetraClient.Authenticate(email, "pw");
            SelbetraSession.Instance.SessionToken = login.ValidationToken;
            SelbetraSession.Instance.UserId = int.Parse(created.Value);

            foreach (var product in new[] { "com.drariria.selbetra.001c", "com.drariria.selbetra.05c", "com.drariria.selbetra.10c", "com.drariria.selbetra.20c", "com.drariria.selbetra.50c", "unknown" })
            {
                Assert.True((await SelbetraClient.ChargeWallet(product)).Ok);
            }
            // The five products credit 1 + 5 + 10 + 20 + 50 = 86, so the unknown product is
            // accepted but adds nothing.
            Assert.Equal(86m, await SelbetraClient.GetBalance(SelbetraSession.Instance.UserId));

            await SelbetraClient.SetFavorite(HolyObjectType.Saint, 16, SelbetraSession.Instance.UserId);
            await SelbetraClient.SetFavorite(HolyObjectType.Place, 6, SelbetraSession.Instance.UserId);
            var favorites = await SelbetraClient.GetNearestFavorites(41.14, -8.61);
            Assert.Equal(new[] { "Sé do Porto", "Santa Luzia" }, favorites.Select(f => f.Name));
            // The saint favourite comes back typed as a saint, not a place.
            Assert.Equal(HolyObjectType.Saint, favorites.Single(f => f.Name == "Santa Luzia").Type);

            Assert.Equal(Phone.Server + "Imagem/View?ID=101", SelbetraClient.UrlForImage(101));
            // Without a kind the URL asks for the plain image by ID; the List kind asks for size
            // 3.
            Assert.Equal(Phone.Server + "Imagem/ViewBySize?Size=3&ID=101", SelbetraClient.UrlForImage(101, ImageKind.List));
            var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' };
            // Both downloads begin with the PNG signature bytes.
            Assert.Equal(png, (await SelbetraClient.GetImage(101)).Take(4));
            Assert.Equal(png, (await SelbetraClient.GetImageSize(101, ImageKind.Banner)).Take(4));
        }
    }
}

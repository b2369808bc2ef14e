/*
 * Checks the home page, the tab bar and the candle badge. Phone passes the phone's place as
 * "latitude,longitude", so the list of near churches is predictable. The saints of the day are
 * read straight from the server for comparison. The badge test sets candle timers on the session
 * directly and lets time pass with the screen's wait command.
 */
using Newtonsoft.Json.Linq;
using Selbetra.Session;
using Xunit;

namespace Selbetra.Tests
{
    public class HomeAndNavigationTests
    {
        [Fact]
        public async Task Home_lists_the_saints_of_the_day_and_the_three_nearest_churches_and_a_card_opens_its_detail()
        {
            var phone = new Phone("38.71,-9.14");
            var today = JArray.Parse(await new HttpClient().GetStringAsync(Phone.Server + "Santo/GetSantosDoDia"));

            phone.Shows("MainPage", "Saints of the day", "Churches near you", (string)today[0]["Nome"]);
            var churches = phone.Last.Substring(phone.Last.IndexOf("Churches near you"));
            // Splitting on "] item:" gives one more piece than there are items: three churches
            // give four pieces, hence the minus one.
            Assert.Equal(3, churches.Split("] item:").Length - 1);
            Assert.True(churches.IndexOf("Igreja de Santo António") < churches.IndexOf("Sé de Lisboa"));
            Assert.Contains("Basílica da Estrela", churches);

            phone.Tap("tap: " + (string)today[0]["Nome"]);
            phone.Shows("DetailPage", "title: " + (string)today[0]["Nome"], "[favoritesicon]");
        }

        [Fact]
        public void Without_a_location_the_nearby_churches_are_those_nearest_0_0()
        {
            // Phone sets SELBETRA_LOCATION to null here, which removes it, so the list must hold
            // the churches nearest 0,0.
            var phone = new Phone(null);

            Assert.Contains("item: Sé de Faro", phone.Last);
        }

        [Fact]
        public void The_tab_bar_switches_pages_in_place_and_favourites_while_signed_out_asks_to_sign_up()
        {
            var phone = new Phone();

            phone.Tap("[searchicon]");
            phone.Shows("SearchPage", "[searchiconselected]");
            phone.Tap("[videonavigationicon]");
            phone.Shows("SelbetraHelpPage", "web: https://www.youtube.com/embed/", "ACCOUNT");
            phone.Tap("[homeicon]");
            phone.Shows("MainPage", "[homeiconselected]");
            // A depth of 1 after three tab switches shows the tabs replace the page in place
            // rather than pushing new ones.
            Assert.Equal(1, phone.Screen.Depth);

            phone.Tap("[favoritesicon]");
            phone.Shows("UserNotLoggedPage", "title: Sign up", "CREATE ACCOUNT");
            // Back from the sign-up page opened by favourites returns to home with the home tab
            // still selected.
            phone.Do("back");
            phone.Shows("MainPage", "[homeiconselected]");
        }

        [Fact]
        public void Signed_in_the_profile_tab_opens_the_profile_and_the_candle_icon_opens_the_burning_candle()
        {
            var phone = new Phone().SignUp(Phone.NewEmail());
            phone.Tap("[usericon]");
            phone.Shows("ProfilePage", "title: Profile");
            phone.Do("back");

            phone.Tap("tap: Sé de Lisboa");
            phone.Tap("LIGHT A CANDLE");
            phone.Tap("LIGHT [candlecontroliconlarge]");
            phone.Tap("[homenavigationicon]");
            phone.Shows("MainPage", "[candlebadge]", "Your burning candles");

            phone.Tap("[candlebadge]");
            phone.Shows("CandleConfirmationPage", "You lit a candle to", "in Sé de Lisboa");
        }

        [Fact]
        public void The_candle_badge_stays_while_a_later_candle_burns_and_goes_when_the_last_one_ends()
        {
            var phone = new Phone();
            var now = DateTime.UtcNow;
            // Two timers, ending 1 and 4 seconds from now. After 2 seconds the later one still
            // burns; after 5 in all both have ended and the badge is gone.
            SelbetraSession.Instance.SetCandleTimers(now.Ticks, now.AddSeconds(1).Ticks);
            SelbetraSession.Instance.SetCandleTimers(now.Ticks, now.AddSeconds(4).Ticks);

            phone.Do("wait 2");
            Assert.True(SelbetraSession.Instance.HasCandles);
            phone.Do("wait 3");
            Assert.False(SelbetraSession.Instance.HasCandles);
        }
    }
}

/*
 * Covers the detail pages of churches and saints and the favourites tab, all through Phone's
 * screen commands. A detail page lists the other side of its pairs: a church its saints, a saint
 * its churches. The heart adds or removes a favourite that the favourites tab lists. The candle
 * button opens lighting for the page's own pair, and the church's name carries through to the
 * share.
 */
using Xunit;

namespace Selbetra.Tests
{
    public class DetailAndFavoritesTests
    {
        [Fact]
        public void A_favourite_set_on_the_detail_page_shows_on_the_favourites_tab_and_the_heart_removes_it()
        {
            var phone = new Phone().SignUp(Phone.NewEmail());
            phone.Tap("tap: Basílica da Estrela");
            phone.Shows("DetailPage", "[favoritesicon]", "São José", "Sagrado Coração de Jesus");

            phone.Tap("[favoritesicon]");
            // The outline heart turns into the filled one once the church is a favourite.
            Assert.Contains("[favoritesiconfill]", phone.Last);
            phone.Tap("[homeicon]");
            phone.Tap("[favoritesicon]");
            phone.Shows("FavoritesPage", "label: Favourites", "item: Basílica da Estrela | Lisboa");

            // Tapping the filled heart on the favourites tab removes the favourite and leaves the
            // empty-list text.
            phone.Tap("[favoritesiconfill]");
            phone.Shows("FavoritesPage", "You have no favourites yet.");
            Assert.DoesNotContain("Basílica da Estrela", phone.Last);
        }

        [Fact]
        public void A_candle_lit_from_a_favourite_churchs_page_shares_with_that_churchs_name()
        {
            var phone = new Phone().SignUp(Phone.NewEmail());
            phone.Tap("tap: Sé de Lisboa");
            phone.Tap("[favoritesicon]");
            phone.Tap("[homeicon]");
            phone.Tap("[favoritesicon]");
            // The church is opened from the favourites tab rather than from home, yet its name
            // still reaches the share's description.
            phone.Tap("tap: Sé de Lisboa");
            phone.Tap("LIGHT A CANDLE");
            phone.Tap("LIGHT [candlecontroliconlarge]");
            phone.Tap("image: button_facebook");
            phone.Tap("PARTILHAR NO FACEBOOK");
            Assert.Contains("| caption=Santo António | description=Sé de Lisboa", phone.Log.ToString());
        }

        [Fact]
        public void A_saint_page_shows_its_churches_and_a_card_opens_its_own_detail_and_the_candle_button_lights_for_that_pair()
        {
            var phone = new Phone();
            phone.Tap("[searchicon]");
            // The toggle switches the search from churches to saints before the name is typed.
            phone.Tap("tap: Churches | Saints");
            phone.Type("entry:", "Luzia");
            phone.Tap("item: Santa Luzia");
            phone.Shows("DetailPage", "title: Santa Luzia", "Santuário de Santa Luzia", "Sé de Lisboa");

            // A church card opens its own detail on top of the saint's, and back returns to the
            // saint.
            phone.Tap("tap: Sé de Lisboa");
            phone.Shows("DetailPage", "title: Sé de Lisboa", "Santo António", "São Vicente");
            phone.Do("back");
            phone.Shows("DetailPage", "title: Santa Luzia");

            phone.Tap("LIGHT A CANDLE");
            phone.Shows("LightCandlePage", "label: SANTA LUZIA", "label: Santuário de Santa Luzia", "label: VIANA DO CASTELO");
        }

        [Fact]
        public void Signed_out_the_favourite_button_asks_to_sign_up_and_signed_in_the_page_lists_the_users_candles()
        {
            var phone = new Phone();
            phone.Tap("tap: Sé de Lisboa");
            phone.Tap("[favoritesicon]");
            // Signed out, the heart leads to sign-up instead of setting a favourite.
            phone.Shows("UserNotLoggedPage");

            phone = new Phone().SignUp(Phone.NewEmail());
            phone.Tap("tap: Sé de Lisboa");
            phone.Tap("LIGHT A CANDLE");
            phone.Tap("LIGHT [candlecontroliconlarge]");
            phone.Tap("[homenavigationicon]");
            phone.Tap("tap: Sé de Lisboa");
            phone.Shows("DetailPage", "title: Sé de Lisboa");
            // The church's page lists the user's candle as the saint's name and a day.month.year
            // hour:minute time.
            Assert.Matches(@"item: Santo António \| \d\d\.\d\d\.\d{4} \d\d:\d\d", phone.Last);
        }

        [Fact]
        public void The_home_button_of_a_detail_page_returns_home()
        {
            var phone = new Phone();
            phone.Tap("tap: Sé de Lisboa");
            phone.Tap("tap: Santo António");
            // From a detail opened from another detail, the home icon goes straight to the home
            // page.
            phone.Tap("[homeicon]");
            phone.Shows("MainPage", "Saints of the day");
        }
    }
}

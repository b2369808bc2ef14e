/*
 * Checks lighting candles through the screen, and for the server-error case through
 * LightCandleViewModel directly, with handlers on its events. An account made by the app starts
 * with 3 candles, which drives the numbers: 3 candles at once spend the whole balance, and one
 * more then opens the buy page. Purchases credit only when the screen's store reports payment.
 * SelbetraClient.GetBalance confirms the server's balance where it matters.
 */
using Selbetra.Models.Objects;
using Selbetra.Services;
using Selbetra.ViewModels;
using Selbetra.Session;
using Xunit;

namespace Selbetra.Tests
{
    public class CandleTests
    {
        [Fact]
        public void Lighting_a_candle_confirms_it_shows_the_prayer_shares_and_returns_home()
        {
            var phone = new Phone().SignUp(Phone.NewEmail());
            phone.Tap("tap: Igreja de Santo António");
            phone.Tap("LIGHT A CANDLE");
            phone.Shows("LightCandlePage", "label: SANTO ANTÓNIO", "picker: 1 (of 1, 2, 3, 4, 5, 6)", "label: TOTAL");
            // TotalCost is the chosen count times the unit cost. Index 2 is the third picker
            // entry, 3 candles, and 3 × 2 gives "6".
            Assert.Equal("6", new LightCandleViewModel { SelectedIndex = 2, UnitCost = 2 }.TotalCost);
            phone.Tap("LIGHT [candlecontroliconlarge]");
            phone.Shows("CandleConfirmationPage", "You lit a candle to Santo António in Igreja de Santo António.", "image: selbetra_1.png");
            // The confirmation carries the current year, showing the lighting date is printed.
            Assert.Contains(DateTime.Now.ToString("yyyy"), phone.Last);

            phone.Tap("PRAYER [prayer_icon]");
            phone.Shows("PrayerPage", "title: PRAYER", "Santo António, amigo dos pobres", "[candlebadge]");
            phone.Do("back");

            phone.Tap("image: button_facebook");
            phone.Shows("FacebookSharePage", "title: Share", "label: SANTO ANTÓNIO");
            phone.Type("editor:", "Rezem por nós");
            phone.Tap("PARTILHAR NO FACEBOOK");
            // The share sends the typed text, a fixed link, the church's image by its ID at size
            // 2, the saint as caption and the church as description.
            Assert.Contains("facebook share: text=Rezem por nós | link=http://www.share-site.example | image=" + Phone.Server + "Imagem/ViewBySize?Size=2&ID=204 | caption=Santo António | description=Igreja de Santo António", phone.Log.ToString());
            phone.Do("back");

            phone.Tap("[homenavigationicon]");
            // Back home, the badge shows while the candle burns.
            phone.Shows("MainPage", "[candlebadge]");
        }

        [Fact]
        public void Signed_out_light_asks_to_sign_up()
        {
            var phone = new Phone();
            phone.Tap("tap: Sé de Lisboa");
            phone.Tap("LIGHT A CANDLE");
            phone.Tap("LIGHT [candlecontroliconlarge]");
            phone.Shows("UserNotLoggedPage");
        }

        [Fact]
        public async Task Too_few_candles_open_the_buy_page_with_its_note_where_an_unpaid_purchase_keeps_the_balance_and_a_paid_one_credits_it()
        {
            const string noCredit = "You do not have enough candles. Buy more below.";
            var phone = new Phone().SignUp(Phone.NewEmail());
            phone.Tap("[usericon]");
            phone.Tap("BUY CANDLES");
            phone.Shows("InAppPurchasePage", "title: Buy candles", "label: Balance:", "label: 3", "button: 1 candle", "button: 5 candles", "button: 10 candles", "button: 20 candles", "button: 50 candles");
            Assert.DoesNotContain(noCredit, phone.Last);
            phone.Do("back");
            phone.Do("back");

            phone.Tap("tap: Sé de Lisboa");
            phone.Tap("LIGHT A CANDLE");
            // Index 2 picks 3 candles, which uses the whole balance of 3. Then index 0, one
            // candle, with 0 left sends the user to the buy page with its note.
            phone.Do("pick " + phone.Find("picker:") + " 2");
            phone.Tap("LIGHT [candlecontroliconlarge]");
            phone.Shows("CandleConfirmationPage");
            phone.Do("back");
            phone.Do("pick " + phone.Find("picker:") + " 0");
            phone.Tap("LIGHT [candlecontroliconlarge]");
            phone.Shows("InAppPurchasePage", "label: 0", noCredit);

            phone.Tap("button: 5 candles");
            // While the store reports no payment, the purchase is logged as not paid and the
            // balance stays 0.
            Assert.Contains("store: 5 candles not paid", phone.Log.ToString());
            Assert.Contains("label: 0", phone.Last);

            // Marking the store paid makes the same purchase credit 5, on screen and on the
            // server, and the note goes.
            phone.Screen.Store.Paid = true;
            phone.Tap("button: 5 candles");
            phone.Shows("InAppPurchasePage", "label: 5");
            Assert.DoesNotContain(noCredit, phone.Last);
            Assert.Equal(5m, await SelbetraClient.GetBalance(SelbetraSession.Instance.UserId));
        }

        [Fact]
        public async Task A_candle_the_server_cannot_light_reports_the_error_and_starts_no_timer()
        {
            var email = Phone.NewEmail();
            new Phone().SignUp(email);
            var errors = new List<string>();
            // This pair is one the server refuses to light, as the expected error shows.
            // OnCandleLit throws, so the test fails if the model reports a lit candle.
            var candle = new LightCandleViewModel(new Candela(new Sanctus { SaintId = 999 }, new Ecclesia { PlaceId = 2 })) { SelectedIndex = 0 };
            candle.OnLoadError += (title, message) => { errors.Add(message); return Task.CompletedTask; };
            candle.OnCandleLit += state => throw new Xunit.Sdk.XunitException("lit " + state);

            await candle.LightCandle();

            Assert.Equal(new[] { "The candle could not be lit. Please try again." }, errors);
            // After the failure no candle timer runs and the server's balance is still the new
            // account's 3.
            Assert.False(SelbetraSession.Instance.HasCandles);
            Assert.Equal(3m, await SelbetraClient.GetBalance(SelbetraSession.Instance.UserId));
        }
    }
}

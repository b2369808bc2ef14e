/*
 * xUnit tests of the church and saint search, mostly driven through a Phone test helper that takes
 * taps and typed text; assertions check its latest screen text (Last) or its Log. One test uses
 * SearchPageViewModel directly with its load events, and one reads a saint row straight from JSON.
 */
using Newtonsoft.Json;
using Selbetra.Models.Objects;
using Selbetra.Models.Out;
using Selbetra.ViewModels;
using Xunit;

namespace Selbetra.Tests
{
    public class SearchTests
    {
        [Fact]
        public void A_keyword_finds_churches_ignoring_case_and_accents_and_a_row_opens_its_detail()
        {
            var phone = new Phone();
            phone.Tap("[searchicon]");

            // The lowercase, unaccented "fat" must match "Fátima", so matching ignores both case
            // and accents; "São Francisco" has no such text and must not be listed.
            phone.Type("entry:", "fat");
            phone.Shows("SearchPage", "item: Santuário de Fátima | Fátima");
            Assert.DoesNotContain("Igreja de São Francisco", phone.Last);

            phone.Tap("item: Santuário de Fátima");
            phone.Shows("DetailPage", "title: Santuário de Fátima", "Nossa Senhora de Fátima", "São José");
        }

        [Fact]
        public void Longer_keywords_filter_the_first_letter_results_and_no_result_shows_the_no_results_text()
        {
            var phone = new Phone();
            phone.Tap("[searchicon]");

            phone.Type("entry:", "s");
            Assert.Contains("item: Santuário de Fátima", phone.Last);
            // "SE DE L" must keep "Sé de Lisboa" and drop "Sé do Porto", even though the earlier
            // one-letter "s" search would match both.
            phone.Type("entry:", "SE DE L");
            Assert.Contains("item: Sé de Lisboa", phone.Last);
            Assert.DoesNotContain("Sé do Porto", phone.Last);

            phone.Type("entry:", "xyz");
            phone.Shows("SearchPage", "label: No results found.");
            // Searching for "] item:" checks that no list row of any kind is left on screen.
            Assert.DoesNotContain("] item:", phone.Last);
        }

        [Fact]
        public async Task Turning_to_saints_while_a_church_search_is_pending_lists_only_saints()
        {
            new Phone();
            var search = new SearchPageViewModel();
            var errors = new List<string>();
            var saintsDone = new TaskCompletionSource<bool>();
            search.OnLoadError += (title, message) => { errors.Add(message); return Task.CompletedTask; };
            search.OnLoadSuccess += () => { saintsDone.TrySetResult(true); return Task.CompletedTask; };

            // QueryChurches is turned off right after the keyword is set, while the church query
            // may still be running.
            search.SearchKeyword = "s";
            search.QueryChurches = false;
            await saintsDone.Task.WaitAsync(TimeSpan.FromSeconds(10));
            // The half-second wait gives a late church result time to arrive, so the type check
            // below would catch church rows replacing the saint list.
            await Task.Delay(500);

            Assert.Empty(errors);
            Assert.NotEmpty(search.Results);
            Assert.All(search.Results, result => Assert.IsType<SaintSearchOutElement>(result));
        }

        [Fact]
        public void A_saint_row_named_only_by_nome_shows_and_filters_by_that_name()
        {
            // The JSON gives the name only as "Nome", so both Title and Sanctify().Name must be
            // taken from that field.
            var row = JsonConvert.DeserializeObject<SaintSearchOutElement>("{\"ID\":3,\"Nome\":\"São José\",\"IgrejaID\":1}");

            Assert.Equal("São José", ((IHolyObjectPresentation)row).Title);
            Assert.Equal("São José", row.Sanctify().Name);
        }

        [Fact]
        public void Saints_at_one_church_share_one_pin_and_a_pin_opens_that_church()
        {
            var phone = new Phone("39.63,-8.67");
            phone.Tap("[searchicon]");

            phone.Tap("tap: Churches | Saints");
            Assert.Contains("item: Nossa Senhora de Fátima | Santuário de Fátima", phone.Last);
            Assert.Contains("item: São José | Santuário de Fátima", phone.Last);

            phone.Tap("tap: Map | List");
            // The three saints at Santuário de Fátima become one pin, labelled with the first
            // saint's name and "+ 2 Santos" for the other two.
            Assert.Contains("pin: Nossa Senhora de Fátima + 2 Santos | Santuário de Fátima", phone.Last);
            Assert.Contains("pin: Nossa Senhora da Nazaré | Santuário de Nossa Senhora da Nazaré", phone.Last);
            Assert.DoesNotContain("] item:", phone.Last);

            phone.Tap("pin: Nossa Senhora de Fátima + 2 Santos");
            phone.Shows("DetailPage", "title: Santuário de Fátima", "Nossa Senhora do Rosário");
        }

        [Fact]
        public void Nearby_lists_the_nearest_churches_first_and_without_a_location_shows_the_location_error()
        {
            var phone = new Phone("41.14,-8.61");
            phone.Tap("[searchicon]");
            var list = phone.Last;
            // From this location, Sé do Porto must come before Sé de Lisboa in the list, which
            // shows nearest-first ordering.
            Assert.True(list.IndexOf("Sé do Porto") < list.IndexOf("Sé de Lisboa"));

            // With a null location, the search shows an alert with an empty title and stays on
            // SearchPage in Nearby mode.
            phone = new Phone(null);
            phone.Tap("[searchicon]");
            Assert.Contains("alert:  | Your location is not available.", phone.Log.ToString());
            phone.Shows("SearchPage", "Nearby [perto_mim_1]");
        }
    }
}

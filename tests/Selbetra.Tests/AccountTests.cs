/*
 * Exercises the account flows end to end through Phone, which taps and types on screen elements
 * found by their text and checks the page name and lines of the last screen. Each test makes its
 * own address with Phone.NewEmail, so accounts never collide on the shared server, and every new
 * Phone starts signed out. Some steps call SelbetraClient directly, either to act as a second
 * device or to confirm what the server holds. Phone.Addresses, which records the path and query of
 * every request, is searched to prove the typed passwords never appear in one.
 */
using Xunit;

namespace Selbetra.Tests
{
    public class AccountTests
    {
        [Fact]
        public void Registering_checks_the_fields_refuses_a_taken_email_and_signs_in_with_three_free_candles()
        {
            var email = Phone.NewEmail();
            var phone = new Phone();
            // Signed out, the user icon opens the sign-up page. Tapping CREATE ACCOUNT with every
            // field still empty must raise the alert asking for all fields.
            phone.Tap("[usericon]");
            phone.Tap("CREATE ACCOUNT");
            Assert.Contains("alert:  | Please fill in every field.", phone.Log.ToString());

            phone.Type("(Email)", email);
            phone.Type("(Password)", "one");
            phone.Type("(Confirm password)", "two");
            phone.Tap("CREATE ACCOUNT");
            Assert.Contains("alert:  | The passwords do not match.", phone.Log.ToString());
            // After the mismatch the page stays: the typed email is kept, while both password
            // entries show their placeholders again, so they were emptied.
            phone.Shows("UserNotLoggedPage", "entry: " + email, "entry: (Password)", "entry: (Confirm password)");

            phone.Type("(Password)", "one");
            phone.Type("(Confirm password)", "one");
            phone.Tap("CREATE ACCOUNT");
            // A good sign-up signs in and goes home. The profile then shows the address and a
            // balance of 3, the candles a new account gets from the app.
            phone.Shows("MainPage");
            phone.Tap("[usericon]");
            phone.Shows("ProfilePage", "label: " + email, "label: Balance:", "label: 3");

            // A second fresh phone stands for another device. Registering the same address must
            // fail with the server's message and leave the user on the sign-up page.
            phone = new Phone();
            phone.Tap("[usericon]");
            phone.Type("(Email)", email);
            phone.Type("(Password)", "one");
            phone.Type("(Confirm password)", "one");
            phone.Tap("CREATE ACCOUNT");
            Assert.Contains("This email is already registered.", phone.Log.ToString());
            phone.Shows("UserNotLoggedPage");
            // No recorded request may carry the password "one" as a query value.
            Assert.DoesNotContain(Phone.Addresses, address => address.Contains("=one"));
        }

        [Fact]
        public void Signing_in_shows_the_servers_message_for_a_wrong_password_and_returns_to_the_page_that_asked()
        {
            var email = Phone.NewEmail();
            new Phone().SignUp(email, "secret");

            // The second phone starts sign-in from the favourites tab, so success must lead back
            // there rather than home.
            var phone = new Phone();
            phone.Tap("[favoritesicon]");
            phone.Tap("button: SIGN IN");
            phone.Type("(Email)", email);
            phone.Type("(Password)", "wrong");
            phone.Tap("button: SIGN IN");
            Assert.Contains("Wrong email or password.", phone.Log.ToString());
            phone.Shows("LoginPage");

            // The wrong password is still in its entry, shown masked as stars, so the field is
            // found by that mask and overwritten.
            phone.Type("entry: *", "secret");
            phone.Tap("button: SIGN IN");
            phone.Shows("FavoritesPage", "You have no favourites yet.");
        }

        [Fact]
        public void Recovering_a_password_needs_a_known_email()
        {
            var email = Phone.NewEmail();
            new Phone().SignUp(email);

            var phone = new Phone();
            phone.Tap("[usericon]");
            phone.Tap("button: SIGN IN");
            phone.Tap("RECOVER PASSWORD");
            // An address no account has is refused and the recovery page stays. The entry is then
            // found by the text it now holds ("nobody") and replaced with the real address.
            phone.Type("(Email)", "nobody@example.pt");
            phone.Tap("button: RECOVER PASSWORD");
            Assert.Contains("No account has this email.", phone.Log.ToString());
            phone.Shows("RecoverPasswordPage");

            phone.Type("entry: nobody", email);
            phone.Tap("button: RECOVER PASSWORD");
            Assert.Contains("We have sent you an email to reset your password.", phone.Log.ToString());
            phone.Shows("LoginPage");
        }

        [Fact]
        public async Task Changing_the_password_checks_the_match_and_the_old_password_and_returns_to_the_profile_once()
        {
            var email = Phone.NewEmail();
            var phone = new Phone().SignUp(email, "old");
            phone.Tap("[usericon]");
            phone.Tap("CHANGE PASSWORD");

            // New passwords that differ are caught with the same mismatch alert as sign-up, and
            // the current and new password entries are emptied.
            phone.Type("(Current password)", "old");
            phone.Type("(Password)", "new1");
            phone.Type("(Confirm password)", "new2");
            phone.Tap("button: CHANGE PASSWORD");
            Assert.Contains("alert:  | The passwords do not match.", phone.Log.ToString());
            phone.Shows("ChangePasswordPage", "entry: (Current password)", "entry: (Password)");

            phone.Type("(Current password)", "bad");
            phone.Type("(Password)", "new");
            phone.Type("(Confirm password)", "new");
            phone.Tap("button: CHANGE PASSWORD");
            Assert.Contains("The current password is wrong.", phone.Log.ToString());

            phone.Type("(Current password)", "old");
            phone.Type("(Password)", "new");
            phone.Type("(Confirm password)", "new");
            phone.Tap("button: CHANGE PASSWORD");
            // Success returns to the profile. One back then reaches home, so only one profile page
            // is left below the change page's place on the stack.
            phone.Shows("ProfilePage", "label: " + email);
            phone.Do("back");
            phone.Shows("MainPage");

            // The server now accepts the new password, and neither the old nor the new one
            // appeared in any request address.
            Assert.True((await Services.SelbetraClient.Authenticate(email, "new")).Ok);
            Assert.DoesNotContain(Phone.Addresses, address => address.Contains("=old") || address.Contains("=new"));
        }

        [Fact]
        public void The_profile_lists_the_candles_newest_first_and_log_out_signs_out_and_goes_home()
        {
            var phone = new Phone().SignUp(Phone.NewEmail());
            // Two candles are lit, Sé first, then Estrela, each time going home by the navigation
            // icon.
            foreach (var church in new[] { "Sé de Lisboa", "Basílica da Estrela" })
            {
                phone.Tap("tap: " + church);
                phone.Tap("LIGHT A CANDLE");
                phone.Tap("LIGHT [candlecontroliconlarge]");
                phone.Tap("[homenavigationicon]");
            }
            phone.Tap("[usericon]");
            // 3 free candles minus 2 lit leave 1. The newline after "1" makes the label exactly
            // "1", so a balance like 10 would not match.
            phone.Shows("ProfilePage", "label: Balance:", "label: 1" + Environment.NewLine, "Your candles");
            // The later candle (Estrela) must be listed above the earlier one.
            Assert.True(phone.Last.IndexOf("| Basílica da Estrela |") < phone.Last.IndexOf("| Sé de Lisboa |"));

            // After logging out, home no longer lists burning candles, and the user icon leads to
            // sign-up again.
            phone.Tap("LOG OUT");
            phone.Shows("MainPage");
            Assert.DoesNotContain("Your burning candles", phone.Last);
            phone.Tap("[usericon]");
            phone.Shows("UserNotLoggedPage");
        }

        [Fact]
        public async Task A_refused_session_signs_out_goes_home_and_says_so()
        {
            var email = Phone.NewEmail();
            var phone = new Phone().SignUp(email);
            // Signing in elsewhere gives the account a new token, so the phone's one is refused.
            await Services.SelbetraClient.Authenticate(email, "pw1");

            // The first call needing the session is refused: the app alerts, signs out and shows
            // home.
            phone.Tap("[favoritesicon]");
            Assert.Contains("alert:  | Your session has expired. Please sign in again.", phone.Log.ToString());
            phone.Shows("MainPage");
            phone.Tap("[usericon]");
            phone.Shows("UserNotLoggedPage");

            // Refused on a page above home: the alert still shows once home is back on top.
            phone = new Phone();
            phone.Tap("[favoritesicon]");
            phone.Tap("button: SIGN IN");
            phone.Type("(Email)", email);
            phone.Type("(Password)", "pw1");
            phone.Tap("button: SIGN IN");
            phone.Shows("FavoritesPage");
            await Services.SelbetraClient.Authenticate(email, "pw1");
            // Only log text written after the second sign-in elsewhere is searched, so the alert
            // found must come from the profile and back steps that follow.
            var seen = phone.Log.ToString().Length;
            phone.Tap("[usericon]");
            phone.Do("back");
            Assert.Contains("alert:  | Your session has expired. Please sign in again.", phone.Log.ToString().Substring(seen));
            phone.Shows("MainPage");
        }
    }
}

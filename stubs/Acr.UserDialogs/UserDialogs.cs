// Stand-in for the Acr.UserDialogs package, which no registry here serves: only the members the app
// calls. The phone (stubs/Host) sets Instance to its own loading indicator.
namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void ShowLoading(string title = null);

        void HideLoading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; }
    }
}

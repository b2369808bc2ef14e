// Stand-in for the ModernHttpClient package, which no registry here serves: the app's HttpClients take
// a NativeMessageHandler, which here hands every request on to the framework's HttpClientHandler.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}

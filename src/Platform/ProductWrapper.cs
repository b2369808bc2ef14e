namespace Selbetra.Platform
{
    /// <summary>
    /// A store product as the platform's IInAppProvider hands it over.
    /// </summary>
    public class ProductWrapper
    {
        public string ProductId { get; set; }

        public string Title { get; set; }
    }
}

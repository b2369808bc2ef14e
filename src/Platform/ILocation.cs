/*
 * Latitude and longitude pair returned by the location service.
 */
namespace Selbetra.Platform
{
    public interface ILocation
    {
        double Latitude { get; set; }
        double Longitude { get; set; }
    }
}

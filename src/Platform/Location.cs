/*
 * A mutable latitude and longitude pair implementing ILocation.
 */
namespace Selbetra.Platform
{
    public class Location : ILocation
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}

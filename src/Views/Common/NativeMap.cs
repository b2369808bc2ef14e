using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Selbetra.Views.Common
{
    /// <summary>
    /// A map with one pin per point of interest. A tapped pin sends its POI as "holy_tap".
    /// </summary>
    public class NativeMap : Map
    {
        IList<IMapPOI> _poiList;

        public NativeMap()
        {
            PinToAnnotations = FitRegionToPins;
        }

        /// <summary>
        /// When true, setting POIList moves the region so that every pin shows.
        /// </summary>
        public bool AdjustRegionToAnnotations { get; set; } = true;

        /// <summary>
        /// Fits the region to the pins, for when the map is shown again.
        /// </summary>
        public System.Action PinToAnnotations { get; set; }

        public IList<IMapPOI> POIList
        {
            get { return _poiList; }
            set
            {
                _poiList = value;
                Pins.Clear();
                foreach (var poi in _poiList ?? new List<IMapPOI>())
                {
                    var pin = new Pin { Label = poi.Title, Address = poi.Subtitle, Position = new Position(poi.Latitude, poi.Longitude) };
                    pin.MarkerClicked += (sender, args) => MessagingCenter.Send(poi, "holy_tap");
                    Pins.Add(pin);
                }
                if (AdjustRegionToAnnotations)
                {
                    FitRegionToPins();
                }
            }
        }

        void FitRegionToPins()
        {
            if (Pins.Count == 0)
            {
                return;
            }
            var latitudes = Pins.Select(p => p.Position.Latitude).ToList();
            var longitudes = Pins.Select(p => p.Position.Longitude).ToList();
            var center = new Position((latitudes.Min() + latitudes.Max()) / 2, (longitudes.Min() + longitudes.Max()) / 2);
            // A margin keeps the outermost pins off the edge; a single pin gets a small span.
            MoveToRegion(new MapSpan(center, (latitudes.Max() - latitudes.Min()) * 1.2 + 0.02, (longitudes.Max() - longitudes.Min()) * 1.2 + 0.02));
        }
    }
}

/*
 * Platform location hook to initialize with a context, check availability, start updates, read the
 * position and stop.
 */
namespace Selbetra.Platform
{
	public interface ILocationServices
	{
		void Init (object context);

		bool LocationServicesAvailable();

		void StartUpdatingLocation ();

		ILocation CurrentUserLocation ();

		void StopUpdatingLocation ();
	}
}

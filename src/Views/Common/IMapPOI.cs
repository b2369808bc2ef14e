/*
 * A displayable object that also has a map position.
 */
namespace Selbetra.Views.Common
{
	public interface IMapPOI : Models.Objects.IHolyObjectPresentation
	{
		double Latitude { get; }
		double Longitude { get; }
	}
}

/*
 * Object kinds, whose integer values go into the favorite endpoint queries.
 */
namespace Selbetra
{
	public enum HolyObjectType {
		Undefined = -1,
		Saint = 0,
		Place = 1,
		Prayer = 98,
		Candle = 99
	}
}

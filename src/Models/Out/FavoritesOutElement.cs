/*
 * Ventus subtype with no added members, so it behaves exactly as Ventus.
 */
using Selbetra.Models.Objects;

namespace Selbetra.Models.Out
{
	public class FavoritesOutElement : Ventus
	{
	}
}

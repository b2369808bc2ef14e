/*
 * Pagela subtype adding no members, so it deserializes exactly as Pagela.
 */
using Selbetra.Models.Objects;

namespace Selbetra.Models.Out
{
	public class PagelaOutElement : Pagela
	{
	}
}

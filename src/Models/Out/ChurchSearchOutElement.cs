/*
 * Ecclesia subtype adding no members; RelatedChurchesOutElement builds on it.
 */
using Selbetra.Models.Objects;
using Newtonsoft.Json;

namespace Selbetra.Models.Out
{
	public class ChurchSearchOutElement : Ecclesia
	{
	}
}

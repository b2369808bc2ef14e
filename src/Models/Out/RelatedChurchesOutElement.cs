/*
 * Ecclesia-based row that also reads Igreja and Santo names. Title is overridden to return
 * ChurchName, so Nome is never used as the title.
 */
using Selbetra.Models.Objects;
using Newtonsoft.Json;
using Selbetra.Services;

namespace Selbetra.Models.Out
{
	public class RelatedChurchesOutElement : ChurchSearchOutElement
	{
		[JsonProperty(PropertyName="Igreja")]
		public string ChurchName { get; set; }

		[JsonProperty(PropertyName="Santo")]
		public string SantoName { get; set; }

		[JsonIgnore]
		public override string Title {
			get {
				return ChurchName;
			}
		}
	}
}

using Selbetra.Models.Objects;
using Newtonsoft.Json;

namespace Selbetra.Models.Out
{
	/// <summary>
	/// Saint search result that also carries the church id.
	/// </summary>
	public class SaintSearchOutElement : Sanctus
	{
		[JsonProperty(PropertyName="IgrejaID")]
		public int ChurchId { get; set; }

		/// <summary>
		/// Hides Sanctus.Name; callers must read it through this type.
		/// </summary>
		[JsonProperty(PropertyName="Nome")]
		public string Name { get; set; }
	}
}

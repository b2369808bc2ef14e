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

		string _name;

		/// <summary>
		/// Hides Sanctus.Name; callers must read it through this type. A reply without the base
		/// "Santo" name gets this one there too, so Title and the search filter read it.
		/// </summary>
		[JsonProperty(PropertyName="Nome")]
		public string Name {
			get { return _name; }
			set {
				_name = value;
				if (string.IsNullOrEmpty (base.Name)) {
					base.Name = value;
				}
			}
		}
	}
}

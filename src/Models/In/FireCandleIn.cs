/*
 * Request payload carrying user, saint and church ids plus a timespan and a quantity, which
 * Json.NET writes under the one-letter keys set on each property.
 */
using Selbetra.Models.Objects;
using Newtonsoft.Json;

namespace Selbetra.Models.In
{
	public class FireCandleIn
	{
		[JsonProperty(PropertyName = "u")]
		public long UserId { get; set; }

		[JsonProperty(PropertyName = "i")]
		public long SaintId { get; set; }

		[JsonProperty(PropertyName = "g")]
		public long ChurchId { get; set; }

		[JsonProperty(PropertyName = "s")]
		public int Timespan { get; set; }

		[JsonProperty(PropertyName = "q")]
		public int Quantity { get; set; }
	}
}

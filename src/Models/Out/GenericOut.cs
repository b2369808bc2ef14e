/*
 * Common reply shape with an Ok flag, a message and a string value.
 */
using Newtonsoft.Json;

namespace Selbetra.Models.Out
{
	public class GenericOut
	{
		[JsonProperty(PropertyName="Value")]
		public string Value { get; set; }

		[JsonProperty(PropertyName="Ok")]
		public bool Ok { get; set; }

		[JsonProperty(PropertyName="Message")]
		public string Message { get; set; }
	}
}

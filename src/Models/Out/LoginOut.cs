/*
 * GenericOut reply that also carries a ValidationToken string.
 */
using Selbetra.Models.Objects;
using Newtonsoft.Json;

namespace Selbetra.Models.Out
{
	public class LoginOut : GenericOut
	{
		[JsonProperty(PropertyName = "ValidationToken")]
		public string ValidationToken { get; set; }
	}
}

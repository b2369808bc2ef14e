/*
 * Reply read from one-letter JSON keys. State maps the v value onto ReplyState, and RequestDate
 * stays an unparsed string.
 */
using System;
using Newtonsoft.Json;

namespace Selbetra.Models.Out
{
	public class FireCandleOut
	{
		public enum ReplyState
		{
			Started = 1,
			Completed = 2,
			Delayed = 3,
			Failed = 4,
			InsufficientFunds = 5
		}

		[JsonProperty(PropertyName="m")]
		public int Type { get; set; }

		[JsonProperty(PropertyName="i")]
		public long RequestId { get; set; }

		[JsonProperty(PropertyName="d")]
		public string RequestDate { get; set; }

		[JsonProperty(PropertyName="v")]
		public ReplyState State { get; set; }
	}
}

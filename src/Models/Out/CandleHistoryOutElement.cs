using System;
using Newtonsoft.Json;

namespace Selbetra.Models.Out
{
	/// <summary>
	/// A history row; the names sit beside the ids so a candle can be shown without loading the
	/// saint or church.
	/// </summary>
	public class CandleHistoryOutElement
	{
		[JsonProperty(PropertyName="ID")]
		public int CandleId { get; set; }

		[JsonProperty(PropertyName="refSanto")]
		public int SaintId { get; set; }

		[JsonProperty(PropertyName="refIgreja")]
		public int ChurchId { get; set; }

		[JsonProperty(PropertyName="Santo")]
		public string SaintName { get; set; }

		[JsonProperty(PropertyName="Igreja")]
		public string ChurchName { get; set; }

		[JsonProperty(PropertyName="refImagem")]
		public int ImageId { get; set; }

		// This is the time when the candle was lighted.
		[JsonProperty(PropertyName="DataInicio")]
		public DateTime StartDate { get; set; }

		// This is the time when the candle flame will stop, same as End Date.
		[JsonProperty(PropertyName="DataFim")]
		public DateTime EndDate { get; set; }
	}
}

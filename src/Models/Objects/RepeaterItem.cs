/*
 * Base for list rows, with flags marking the first and last row.
 */
using Newtonsoft.Json;

namespace Selbetra.Models.Objects
{
	public abstract class RepeaterItem
	{
		public bool IsFirst { get; set; }

		public bool IsLast { get; set; }
	}
}

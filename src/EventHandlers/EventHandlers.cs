/*
 * Async callback delegate types for plain success, a candle reply state, an error title and
 * message, and load start.
 */
using System.Threading.Tasks;
using Selbetra.Models.Out;

namespace Selbetra.EventHandlers
{
	public delegate Task OnSuccessEventHandler ();
	public delegate Task OnCandleSuccessEventHandler (FireCandleOut.ReplyState state);
	public delegate Task OnErrorEventHandler (string title,string message);
	public delegate Task OnLoadStartEventHandler ();
}

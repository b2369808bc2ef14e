/*
 * Platform hook to read and change the app's current culture.
 */
using System.Globalization;

namespace Selbetra
{
	public interface ILocalize {
		CultureInfo GetCurrentCultureInfo();
		void SetLocale (CultureInfo ci);
	}
}

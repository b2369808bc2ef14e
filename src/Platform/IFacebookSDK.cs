/*
 * Platform hook that shares a status, link, image and caption from a page.
 */
using System;

using Xamarin.Forms;

namespace Selbetra.Platform
{
	public interface IFacebookSDK
	{
		void Share (string statusText, string link, String image, String captionName, String captionDescription, Page fromPage);
	}
}

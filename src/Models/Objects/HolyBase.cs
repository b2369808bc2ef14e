/*
 * Base for JSON-read items that hold an image id and turn it into image URLs of several sizes
 * through SelbetraClient.UrlForImage. An id of 0 means there is no image and yields null. The size
 * properties are virtual so that subclasses can pick another size.
 */
using Selbetra.Services;
using Newtonsoft.Json;

namespace Selbetra.Models.Objects
{
	public class HolyBase : RepeaterItem
	{
		[JsonIgnore]
		public string ImageSource {
			get {
				if (this.ImageId == 0) {
					return null;
				}

				return SelbetraClient.UrlForImage (ImageId);
			}
		}

		public string ImageURI (ImageKind size)
		{
			if (ImageId == 0) {
				return null;
			}

			return SelbetraClient.UrlForImage (ImageId, size);
		}

		[JsonProperty(PropertyName="refImagem")]
		public int ImageId { get; set; }

		[JsonIgnore]
		public virtual string BannerImage {
			get {
				return ImageURI (ImageKind.Banner);
			}
		}

		[JsonIgnore]
		public virtual string ListImage {
			get {
				return ImageURI (ImageKind.List);
			}
		}

		[JsonIgnore]
		public virtual string DetailImage {
			get {
				return ImageURI (ImageKind.Fullscreen);
			}
		}

		/// <summary>
		/// Uses the same size as DetailImage here, but subclasses override the two separately.
		/// </summary>
		[JsonIgnore]
		public virtual string FullscreenImage {
			get {
				return ImageURI (ImageKind.Fullscreen);
			}
		}
	}
}

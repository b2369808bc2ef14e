/*
 * Record of Prayer type read from JSON with a name, a text, a saint reference and an image. It is
 * presented with Text as its subtitle and IsFavorite false. Sanctify and AedificaboEcclesiam both
 * yield null.
 */
using System;
using Newtonsoft.Json;
using Selbetra.Services;

namespace Selbetra.Models.Objects
{
	public class Pagela : HolyBase, IHolyObjectPresentation
	{
		[JsonProperty(PropertyName="ID")]
		public int PrayerId { get; set; }

		[JsonProperty(PropertyName="Nome")]
		public String Name { get; set; }

		[JsonProperty(PropertyName="Texto")]
		public String Text { get; set; }

		[JsonProperty(PropertyName="refSanto")]
		public int SaintId { get; set; }

		/// <summary>
		/// Reports the referenced SaintId as the object id.
		/// </summary>
		[JsonIgnore]
		public int ObjectId {
			get {
				return SaintId;
			}
		}

		[JsonIgnore]
		public int ObjectImageId {
			get {
				return ImageId;
			}
		}

		[JsonIgnore]
		public String Title {
			get {
				return Name;
			}
		}

		[JsonIgnore]
		public String Subtitle {
			get {
				return Text;
			}
		}

		[JsonIgnore]
		public HolyObjectType Type {
			get {
				return HolyObjectType.Prayer;
			}
		}

		[JsonIgnore]
		public bool IsFavorite {
			get {
				return false;
			}
		}

		public Sanctus Sanctify ()
		{
			return null;
		}

		public Ecclesia AedificaboEcclesiam ()
		{
			return null;
		}

		/// <summary>
		/// Reading this throws, so views must not bind BannerImage for this type.
		/// </summary>
		[JsonIgnore]
		public override string BannerImage {
			get {
				throw new NotSupportedException ();
			}
		}

		/// <summary>
		/// Declared virtual rather than override, so this hides HolyBase.ListImage: the throw
		/// happens only through a Pagela-typed reference, while reading through HolyBase returns
		/// the base list URL.
		/// </summary>
		[JsonIgnore]
		public virtual string ListImage {
			get {
				throw new NotSupportedException ();
			}
		}

		/// <summary>
		/// Hides the base member the same way; it returns ImageSource, which gives no size and is
		/// null when ImageId is 0.
		/// </summary>
		[JsonIgnore]
		public virtual string FullscreenImage {
			get {
				return ImageSource;
			}
		}
	}
}

/*
 * Place record read from JSON that fills the shared presentation members: ObjectId is PlaceId,
 * Title is Name, Subtitle is Parish and Type is always Place. IsFavorite is always false. Sanctify
 * yields null and AedificaboEcclesiam yields the object itself, so callers can ask any presented
 * object for either kind. Title and DetailImage stay virtual for subtypes.
 */
using System;
using Selbetra.Services;
using Selbetra.Models.Objects;
using Newtonsoft.Json;
using Selbetra.Views.Common;

namespace Selbetra.Models.Objects
{
	public class Ecclesia : HolyBase, IMapPOI, IHolyObjectPresentation
	{
		[JsonProperty(PropertyName="ID")]
		public int PlaceId { get; set; }

		[JsonProperty(PropertyName="Nome")]
		public string Name { get; set; }

		[JsonProperty(PropertyName="Latitude")]
		public double Latitude { get; set; }

		[JsonProperty(PropertyName="Longitude")]
		public double Longitude { get; set; }

		[JsonProperty(PropertyName="Localidade")]
		public String Parish { get; set; }

		[JsonIgnore]
		public String Value { get; }

		[JsonIgnore]
		public int ObjectId { 
			get {
				return PlaceId;
			}
		}

		[JsonIgnore]
		public int ObjectImageId {
			get {
				return ImageId;
			}
		}

		[JsonIgnore]
		public virtual string Title {
			get {
				return Name;
			}
		}

		[JsonIgnore]
		public string Subtitle {
			get {
				return Parish;
			}
		}

		[JsonIgnore]
		public HolyObjectType Type {
			get {
				return HolyObjectType.Place;
			}
		}

		[JsonIgnore]
		public bool IsFavorite {
			get {
				return false;
			}
		}

		/// <summary>
		/// Overrides the base to use the Detalhe size instead of Fullscreen.
		/// </summary>
		[JsonIgnore]
		public virtual string DetailImage {
			get {
				return ImageURI (ImageKind.Detalhe);
			}
		}

		public Sanctus Sanctify ()
		{
			return null;
		}

		public Ecclesia AedificaboEcclesiam ()
		{
			return this;
		}
	}
}

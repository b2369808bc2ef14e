/*
 * Record of Saint type read from JSON, with coordinates for IMapPOI and the shared presentation
 * members. ObjectId is SaintId, Title is Name, Subtitle is the Church string read from the Igreja
 * key, and Type is always Saint. Sanctify returns the object itself and AedificaboEcclesiam
 * returns null, mirroring Ecclesia.
 */
using System;
using Selbetra.Services;
using Newtonsoft.Json;
using Selbetra.Views.Common;

namespace Selbetra.Models.Objects
{
	public class Sanctus : HolyBase, IMapPOI, IHolyObjectPresentation
	{
		[JsonProperty(PropertyName="ID")]
		public int SaintId { get; set; }

		/// <summary>
		/// SaintSearchOutElement hides this property and copies its own Nome here whenever this
		/// value is empty.
		/// </summary>
		[JsonProperty(PropertyName="Santo")]
		public string Name { get; set; }

		[JsonProperty(PropertyName="Latitude")]
		public double Latitude { get; set; }

		[JsonProperty(PropertyName="Longitude")]
		public double Longitude { get; set; }

		[JsonProperty(PropertyName="Igreja")]
		public string Church { get; set; }

		[JsonProperty(PropertyName="Localidade")]
		public string Parish { get; set; }

		[JsonProperty(PropertyName="NumeroSerie")]
		public string SerialNumber { get; set; }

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
		public string Title {
			get {
				return Name;
			}
		}

		[JsonIgnore]
		public string Subtitle {
			get {
				return Church;
			}
		}

		[JsonIgnore]
		public HolyObjectType Type {
			get {
				return HolyObjectType.Saint;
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
			return this;
		}

		public Ecclesia AedificaboEcclesiam ()
		{
			return null;
		}
	}
}

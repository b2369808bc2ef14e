/*
 * Favorite entry read from JSON whose Tipo field says which kind of object it stands for;
 * IsFavorite is always true. Sanctify and AedificaboEcclesiam build a new Sanctus or Ecclesia only
 * when FType matches, and otherwise return null. The built object is only partly filled.
 */
using System;
using Selbetra.Services;
using Newtonsoft.Json;

namespace Selbetra.Models.Objects
{
	public class Ventus : HolyBase, IHolyObjectPresentation
	{
		[JsonProperty(PropertyName="ID")]
		public int FavoriteId { get; set; }

		[JsonProperty(PropertyName="Nome")]
		public string Name { get; set; }

		[JsonProperty(PropertyName="Tipo")]
		public HolyObjectType FType { get; set; }

		[JsonProperty(PropertyName="Localidade")]
		public string Parish { get; set; }

		//FavoritesOutElement specific:
		[JsonIgnore]
		public int ObjectId {
			get {
				return FavoriteId;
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
				return Parish;
			}
		}

		[JsonIgnore]
		public HolyObjectType Type {
			get {
				return FType;
			}
		}

		[JsonIgnore]
		public bool IsFavorite {
			get {
				// All Ventus objects is favorite objects by nature
				return true;
			}
		}

		public Sanctus Sanctify ()
		{
			// For example, FType Saint with FavoriteId 7 gives a Sanctus with SaintId 7, while its
			// coordinates, Church and SerialNumber stay at their defaults.
			if (this.FType == HolyObjectType.Saint) {
				return new Sanctus { SaintId = this.FavoriteId, ImageId = this.ImageId, Name = this.Name, Parish = this.Parish };
			} else {
				return null;
			}
		}

		public Ecclesia AedificaboEcclesiam ()
		{
			if (this.FType == HolyObjectType.Place) {
				return new Ecclesia { PlaceId = this.FavoriteId, ImageId = this.ImageId, Name = this.Name, Parish = this.Parish };
			} else {
				return null;
			}
		}
	}
}

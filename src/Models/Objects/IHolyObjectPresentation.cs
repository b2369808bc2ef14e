/*
 * Read-only view of a displayable object: its ids, kind, titles, favorite flag and image addresses
 * per ImageKind, plus methods returning Sanctus and Ecclesia.
 */
namespace Selbetra.Models.Objects
{

	public interface IHolyObjectPresentation
	{
		int ObjectId { get;}
		int ObjectImageId { get;}
		HolyObjectType Type { get; }
		string Title { get; }
		string Subtitle { get; }
		[System.Obsolete]
		string ImageSource { get; }

		string ImageURI(ImageKind size);

		string BannerImage { get; }
		string ListImage { get; }
		string DetailImage { get; }
		string FullscreenImage { get;}
		bool IsFavorite { get; }
		Sanctus Sanctify ();
		Ecclesia AedificaboEcclesiam ();


	} 
}

/*
 * Pairs a Sanctus with an Ecclesia as one list row and derives display text, image, title and date
 * from them. When titles are blank it falls back to the names in the History record. ImageFlag
 * chooses whether the church or the saint drives the image and title, and SubtitleFlag gates the
 * subtitle. The constructor appends every instance to the static listCandle, which this code only
 * ever adds to.
 */
using System;
using System.Collections.Generic;
using Selbetra.Models.Out;
using Xamarin.Forms;

namespace Selbetra.Models.Objects
{
	public class Candela : RepeaterItem
	{
		public Sanctus Saint { get; private set; }

		public Ecclesia Church { get; private set; }

		public Pagela Prayer { get; set; }

		public int Quantity { get; set; }

		public DateTime RequestDate { get; set; }

		public DateTime StartDate { get; set; }

		public DateTime EndDate { get; set; }

		public FireCandleOut.ReplyState State { get; set; }

		public CandleHistoryOutElement History { get; set; }

		public static List<Candela> listCandle = new List<Candela> ();

		public Candela (Sanctus saint, Ecclesia church)
			: base ()
		{
			this.Saint = saint;
			this.Church = church;
			Candela.listCandle.Add (this);
		}

		public string GetResultText ()
		{
			string saintName = string.Empty;
			// The cast reads SaintSearchOutElement.Name, which hides Sanctus.Name; when that is
			// empty the base name is used instead.
			if (this.Saint is SaintSearchOutElement) {
				saintName = ((SaintSearchOutElement)Saint).Name;
				if (String.IsNullOrEmpty (saintName)) {
					saintName = this.Saint.Name;
				}
			} else {
				saintName = this.Saint.Name;
			}

			// The {2:f} format renders RequestDate as a long date with a short time in the current
			// culture.
			return String.Format (AppResources.DynamicText1 + " {0} " + AppResources.DynamicText2 + " {1}.\n\n" + AppResources.DynamicText3 + "\n{2:f}", saintName, this.Church.Title, RequestDate);
		}

		public string GetResultTextSaint ()
		{
			return String.Format (AppResources.DynamicText1 + " {0} " + AppResources.DynamicText2 + " {1}.\n\n" + AppResources.DynamicText3 + "\n{2:f}", this.Saint.Name, this.Church.Title, RequestDate);
		}

		public bool ImageFlag { get; set; }

		public bool SubtitleFlag { get; set; }

		public string ListImage {
			get {
				if (this.ImageFlag && this.Church != null) {
					return this.Church.ListImage;
				} else {
					return (this.Saint == null) ? null : this.Saint.ListImage;
				}
			}
		}

		public string TitleInDetail {
			get {
				if (ImageFlag && this.Church != null) {
					// A blank church title falls back to History.ChurchName, so History must be
					// set on this path.
					return string.IsNullOrWhiteSpace (this.Church.Title) ? this.History.ChurchName : this.Church.Title;
				} else {
					return (this.Saint == null || string.IsNullOrWhiteSpace (this.Saint.Title)) ? this.History.SaintName : this.Saint.Title;
				}
			}
		}

		public string SubtitleInProfile {
			get {
				return (this.SubtitleFlag && this.History != null) ? this.History.ChurchName : null;
			}
		}

		public DateTime PresentationDate {
			get {
				// An EndDate left at DateTime.MinValue counts as unset, so StartDate is shown
				// instead.
				return this.EndDate == DateTime.MinValue ? this.StartDate : this.EndDate;
			}
		}
	}
}

/*
 * Drives a detail page for one subject, a place or a saint, chosen by the HolyObjectType given at
 * construction. The page assigns Subject first, because the favorite, reload, related and candle
 * methods all read Subject.ObjectId. The related list and the candle history fetch the opposite
 * type: saints for a place, churches for a saint. Each favorite and load method raises
 * OnLoadStart, calls SelbetraClient and passes failures to the base HandleException, so an HTTP
 * failure clears the session. LoadCandles differs: it raises no load events and swallows all
 * failures.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Selbetra.EventHandlers;
using Selbetra.Helpers;
using Selbetra.Models.Objects;
using Selbetra.Services;
using Selbetra.Session;
using Selbetra.Models.Out;
using Selbetra.Views.Common;

namespace Selbetra.ViewModels
{
    /// <summary>
    /// Generic holy object view model
    /// 
    /// Represents an encapsulation to a detail page, which could be either a church or a saint
    /// </summary>
    public class DetailPageViewModel : BaseViewModel
    {
        /// <summary>
        /// _type is fixed at construction and picks the endpoints, titles and candle layout;
        /// Subject.Type is read only by ReloadHolyData.
        /// </summary>
        private HolyObjectType _type;
        private IHolyObjectPresentation _subject;
        private List<IHolyObjectPresentation> _related;
        private List<Candela> _history;
        private bool _isFavorite;
        private bool _showFavoritesEnabled;

        public HolyObjectType Counterpart
        { 
            get
            {
                // Given the current object is a Saint, its counterpart would be a church so we return a Place type, otherwise
                // a church would have a saint counterpart as its related object
                return _type == HolyObjectType.Place ? HolyObjectType.Saint : HolyObjectType.Place;
            }
        }

        public IHolyObjectPresentation Subject
        {
            get
            {
                return _subject;
            }

            // Precondition: value must not be null, because PageTitle is read from it straight
            // away.
            set
            {
                _subject = value;
                OnPropertyChanged("Subject");
                PageTitle = _subject.Title;
            }
        }

        public List<IHolyObjectPresentation> Related
        {
            get
            {
                return _related;
            }

            set
            {
                _related = value;
                OnPropertyChanged("Related");
                // These are raised with Related so bindings re-read CanLightCandle, which is
                // computed from the list, and the title and icon with it whenever a new list
                // arrives.
                OnPropertyChanged("CanLightCandle");
                OnPropertyChanged("RelatedTitle");
                OnPropertyChanged("RelatedTitleIcon");
            }
        }

        public List<Candela> History
        {
            get
            {
                return _history;
            }

            set
            {
                _history = value;
                OnPropertyChanged("History");
            }
        }

        public bool IsFavorite
        {
            get
            {
                return _isFavorite;
            }

            set
            {
                _isFavorite = value;
                OnPropertyChanged("IsFavorite");
            }
        }

        /// <summary>
        /// Read from the session on every get and never announced, so a binding shows the state as
        /// of its last read.
        /// </summary>
        public bool ShowFavoritesToggle
        {
            get
            {
                return SelbetraSession.Instance.IsAuthenticated();
            }
        }

        public string RelatedTitle
        {
            get
            {
                return _type == HolyObjectType.Place ? 
                    AppResources.E2RelatedTitle : 
                    AppResources.E3RelatedTitle;
            }
        }

        public string RelatedTitleIcon
        {
            get
            {
                return _type == HolyObjectType.Place ? 
                    "sanctusicon" : 
                    "ecclesiaicon";
            }
        }

        public bool ShowFavoritesEnabled
        {
            get
            {
                return _showFavoritesEnabled;
            }

            set
            {
                _showFavoritesEnabled = value;
                OnPropertyChanged("ShowFavoritesEnabled");
                // FavoritesIcon is derived from this flag, so its change is raised here too.
                OnPropertyChanged("FavoritesIcon");
            }
        }

        public string FavoritesIcon
        {
            get
            {
                return ShowFavoritesEnabled ? "favoritesiconfill" : "favoritesicon";
            }
        }

        public bool CanLightCandle
        {
            get
            { 
                // True only for a non-null, non-empty Related list; for example, after LoadRelated
                // returns no items it stays false.
                return this._related != null && _related.Count > 0;
            }
        }

        /// <summary>
        /// Chains to the other constructor with Saint, so a bare construction builds a saint page
        /// whose related items are places.
        /// </summary>
        public DetailPageViewModel() : this(HolyObjectType.Saint)
        {
        }

        public DetailPageViewModel(HolyObjectType type = HolyObjectType.Saint)
        {
            this._type = type;
            // Starts with an empty title; assigning Subject later replaces it.
            PageTitle = "";
        }

        /// <summary>
        /// Requires Subject to be set. On failure IsFavorite keeps its earlier value and that is
        /// what is returned; OnLoadSuccess is raised whether or not the call failed.
        /// </summary>
        public async Task<bool> CheckFavorite()
        {
            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }

            try
            {
                IsFavorite = await SelbetraClient
                    .CheckFavorite(_type, Subject.ObjectId, SelbetraSession.Instance.UserId);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            

            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }

            return IsFavorite;
        }

        private async Task SetFavorite()
        {
            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }

            try
            {
                // The flag mirrors the reply's Ok, so a refused set leaves IsFavorite false.
                IsFavorite = (await SelbetraClient
                    .SetFavorite(_type, Subject.ObjectId, SelbetraSession.Instance.UserId)).Ok;
            }
            catch (Exception e)
            {
                HandleException(e);
            }



            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }
        }

        private async Task UnsetFavorite()
        {
            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }
            try
            {
                var result = await SelbetraClient
                    .UnsetFavorite(_type, Subject.ObjectId, SelbetraSession.Instance.UserId);
                // Negated so that a successful unset gives false and a refused one keeps the
                // favorite shown as true.
                IsFavorite = !result.Ok;
            }
            catch (Exception e)
            {
                HandleException(e);
            }            

            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }
        }

        /// <summary>
        /// Branches on the current flag and returns the flag after the call: true leads to
        /// UnsetFavorite, and an Ok reply then returns false. If the call throws, the flag is
        /// unchanged and that value is returned.
        /// </summary>
        public async Task<bool> ToggleFavorite()
        {
            if (IsFavorite)
            {
                await UnsetFavorite();
            }
            else
            {
                await SetFavorite();
            }

            return IsFavorite;
        }

        /// <summary>
        /// Refetches Subject by its own Type rather than _type, and the Subject setter then updates
        /// PageTitle. Unlike the other loaders, OnLoadSuccess sits inside the try, so it is not
        /// raised after a failure, and a null Subject returns before any event.
        /// </summary>
        public async Task ReloadHolyData()
        {
            if (Subject == null)
            {
                return;
            }

            try
            {
                if (OnLoadStart != null)
                {
                    await OnLoadStart();
                }
                if (Subject.Type == HolyObjectType.Place)
                {
					Subject = await SelbetraClient.GetChurch(Subject.ObjectId);
				}
                else
                {
					Subject = await SelbetraClient.GetSaint(Subject.ObjectId);                    
				}

                if (OnLoadSuccess != null)
                {
                    await OnLoadSuccess();
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Builds the list in a local first, so Related is assigned once with the finished list. On
        /// failure Related keeps its previous value and OnLoadSuccess is still raised.
        /// </summary>
        public async Task LoadRelated()
        {
            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }

            try
            {
                var tmp = new List<IHolyObjectPresentation>();                
                
                if (_type == HolyObjectType.Place)
                {
                    // The position is passed as 0,0.
                    var saints = await SelbetraClient.SaintsInChurch(Subject.ObjectId, 0, 0);

					for (var i = 0; i < saints.Count; i++)
					{
						tmp.Add(saints[i]);
					}
                }
                else
                {
                    var churches = await SelbetraClient
						.ChurchesWithSaint(Subject.ObjectId);

					for (var i = 0; i < churches.Count; i++)
					{
						tmp.Add(churches[i]);
                    }
                }

                Related = tmp;
            }
            catch (Exception e)
            {
                HandleException(e);
            }

            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }
        }

        /// <summary>
        /// An unauthenticated user gets an empty History. Each history entry becomes one Candela
        /// pairing Subject with the counterpart named in the entry. Any failure outside the
        /// per-entry fetch is swallowed and leaves History unchanged.
        /// </summary>
        public async Task LoadCandles()
        {
            try
            {
                var candles = new List<Candela>();
                var session = SelbetraSession.Instance;
                if (session.IsAuthenticated())
                {                    
                    var history = _type == HolyObjectType.Place ?
                        await SelbetraClient.GetChurchCandleHistory(Subject.ObjectId, session.UserId) :
                        await SelbetraClient.GetSaintCandleHistory(Subject.ObjectId, session.UserId);

                    // Ascending by EndDate, so the candle that ends first comes first in History.
                    history.Sort((CandleHistoryOutElement x, CandleHistoryOutElement y) => {
                        return x.EndDate.CompareTo(y.EndDate);
                    });

                    var holyObjectCache = new Dictionary<int, IHolyObjectPresentation>();

                    foreach (var elem in history)
                    {
                        // The counterpart id: a place's history names saints and a saint's history
                        // names churches.
                        var id = _type == HolyObjectType.Place ? elem.SaintId : elem.ChurchId;
                        IHolyObjectPresentation holy = null;

                        holyObjectCache.TryGetValue(id, out holy);

                        // A failed counterpart fetch is ignored; the finally block still adds the
                        // candle, with null on the missing side because of the ?. calls.
                        try
                        {
                            if (holy == null)
                            {
                                holy = _type == HolyObjectType.Place ?
									(IHolyObjectPresentation)await SelbetraClient.GetSaint(id) :
                                    await SelbetraClient.GetChurch(id);
                            }
                        }
                        catch (Exception)
                        {
                            //ignored
                        }                        
                        finally
                        {

                            Candela candle;
                            // Candela always takes the saint side first and the church side
                            // second, whichever kind the Subject is; only saint pages set
                            // ImageFlag.
                            if (_type == HolyObjectType.Place)
                            {
                                candle = new Candela(holy?.Sanctify(), Subject.AedificaboEcclesiam());
                            }
                            else
                            {
                                candle = new Candela(Subject.Sanctify(), holy?.AedificaboEcclesiam());
                                candle.ImageFlag = true;
                            }

							candle.StartDate = elem.StartDate;
							candle.EndDate = elem.EndDate;
                            candle.History = elem;
                            candles.Add(candle);
                        }                        
                    }
					// Runs on the sorted list before it is published through History.
					Utils.InitRepeaterCollection(candles);
                }
                History = candles;                
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Backs a search page that finds churches or saints by name or by the user's location and feeds
 * both a result list and map points. Typing goes through SearchKeyword into Search, which asks the
 * server only when the first letter changes and otherwise filters the cached server results by the
 * full keyword. Search does not await the server call, so each reply checks QueryChurches and the
 * current keyword on arrival and is dropped if they no longer match. Results reach the page
 * through SetResults, which groups saints sharing coordinates into one map point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selbetra.EventHandlers;
using Selbetra.Platform;
using Selbetra.Services;
using Selbetra.Helpers;
using Selbetra.Models.Objects;
using Selbetra.Views.Common;
using System.Globalization;
using Selbetra.Models.Out;

using Xamarin.Forms;

namespace Selbetra.ViewModels
{
    public class SearchPageViewModel : BaseViewModel
    {
		/// <summary>
		/// Raised only by SearchNearby, when no location is available.
		/// </summary>
		public OnErrorEventHandler OnLocationError;
		public EventHandler OnMapPOIsChanged;

        private IList<IMapPOI> _mapPOIs;
        private IList<IMapPOI> _results;
        /// <summary>
        /// Holds the last full keyword; Search compares its first letter with the new one.
        /// </summary>
        private string _unfilteredKeyword;
        /// <summary>
        /// Server results for the first letter of _unfilteredKeyword; SearchLocalResults filters
        /// these.
        /// </summary>
        private IList<HolyBase> _unfilteredResults;
        private bool _queryChurches = true;
        private bool _listMode = true;
        private bool _initialized;

        private string _searchKeyword;

        public SearchPageViewModel()
        {
        }

        public IList<IMapPOI> MapPOIs
        {
            get
            {
                return _mapPOIs;
            }

            set
            {
                _mapPOIs = value;
                OnPropertyChanged("MapPOIs");
                // Raised after every assignment, null included, with null event args.
                if (OnMapPOIsChanged != null)
                {
                    OnMapPOIsChanged(this, null);
                }
            }
        }

        public IList<IMapPOI> Results
        {
            get
            {
                return _results;
            }

            set
            {
                _results = value;
                OnPropertyChanged("Results");
                OnPropertyChanged("HasResults");
            }
        }

        public bool QueryChurches
        {
            get
            {
                return _queryChurches;
            }

            set
            {
                _queryChurches = value;
                OnPropertyChanged("QueryChurches");
                // Switching type discards the cached results and re-runs Search with the current
                // keyword; with an empty keyword this only clears.
                ClearSearchResults();
                Search(SearchKeyword);
            }
        }

		public bool ListMode
		{
			get
			{
				return _listMode;
			}

			set
			{
				_listMode = value;
				OnPropertyChanged("ListMode");
			}
		}

		public bool Initialized
        {
            get
            {
                return _initialized;
            }

            set
            {
                _initialized = value;
                OnPropertyChanged("Initialized");
                // HasResults is raised too, so bindings re-read it whenever a load starts or ends.
                OnPropertyChanged("HasResults");
            }
        }

        //Used in deciding to show or not the map 
        public bool HasResults
        {
            get
            {
                return Results != null && Results.Count > 0;
            }
        }

        public string SearchKeyword
        {
            get { return _searchKeyword; }
            set
            {
                _searchKeyword = value;
                OnPropertyChanged("SearchKeyword");
                // Every change triggers Search, so each keystroke either filters locally or starts
                // a server call.
                Search(_searchKeyword);
            }
        }

 		/// <summary>
 		/// With no location only OnLocationError is raised, with no load events. On a stale reply
 		/// or an error it returns before OnLoadSuccess, and Initialized stays false.
 		/// </summary>
 		public async Task SearchNearby()
		{
			ILocation location = DependencyService.Get<ILocationServices>().CurrentUserLocation();

			if (location == null)
			{
				if (OnLocationError != null)
				{
					await OnLocationError("", AppResources.LocationError);
				}

				return;
			}

            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }

            try
            {
                Initialized = false;

                if (QueryChurches)
                {
                    var result = await SelbetraClient.NearestChurches(location.Latitude, location.Longitude, 50);
                    // Drops a stale response when the search has since turned to saints.
                    if (!QueryChurches)
                    {
                        return;
                    }
                    SetResults(result.Cast<HolyBase>().ToList());
                }
                else
                {
                    var result = await SelbetraClient.NearestSaints(location.Latitude, location.Longitude, 50);
                    if (QueryChurches)
                    {
                        return;
                    }
                    SetResults(
                        result.Cast<HolyBase>().ToList(),
                        GroupSaintsByLocation(result));
                }

                Initialized = true;
            }
			catch (Exception e)
			{
				if (OnLoadError != null)
				{
					await OnLoadError("", e.Message);
				}

				return;
			}


            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }
        }

        /// <summary>
        /// Example: after "ma", typing "mar" shares the first letter 'm', so results are filtered
        /// locally; changing to "pa" drops the cache and fetches by "p". The letters are compared
        /// ignoring case under the current culture.
        /// </summary>
        public void Search(string keyword)
        {
            if (string.IsNullOrEmpty(keyword))
            {
                ClearSearchResults();
                return;
            }

            var newKey = keyword.Substring(0, 1);
            var oldKey = !string.IsNullOrEmpty(_unfilteredKeyword) ? 
                _unfilteredKeyword.Substring(0, 1) : 
                null;

            // Stored before the branch, so a pending server reply filters with this latest keyword
            // when it arrives.
            _unfilteredKeyword = keyword;

            if (string.Equals(newKey, oldKey, StringComparison.CurrentCultureIgnoreCase))
            {
                SearchLocalResults(_unfilteredKeyword);
                return;
            }

            _unfilteredResults = null;
            // Not awaited, so Search returns at once. Until the reply lands, _unfilteredResults is
            // null, and a local filter in the meantime sets Results and MapPOIs to null.
            CallWSSearch(newKey);
        }

        protected async Task CallWSSearch(string keyword)
        {
            // Only the uppercased first letter is sent; the stale checks below look for it in the
            // uppercased current keyword.
            keyword = keyword.ToUpper();
            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }

            try
            {
                Initialized = false;
                if (QueryChurches)
                {
                    var results = await SelbetraClient.SearchChurch(keyword, 50);
                    // Drops a stale response when the search has since turned to saints or the
                    // keyword has changed to one that no longer contains this letter.
                    // SearchKeyword is assumed non-null here; Search called directly with a
                    // keyword while SearchKeyword is null throws and goes to OnLoadError.
                    if (!QueryChurches || !SearchKeyword.ToUpper().Contains(keyword))
                    {
                        //Stops the execution if a new key was pressed
                        return;
                    }
					
                    _unfilteredResults = results.Cast<HolyBase>().ToList();
                }
                else
                {
                    var results = await SelbetraClient.SearchSaints(keyword, 50);
                    if (QueryChurches || !SearchKeyword.ToUpper().Contains(keyword))
                    {
                        //Stops the execution if a new key was pressed
                        return;
                    }
                    
					_unfilteredResults = results.Cast<HolyBase>().ToList();
                }                

                // Filters with the latest full keyword, not the letter that was fetched.
                SearchLocalResults(_unfilteredKeyword);
                Initialized = true;
            }
            catch (Exception e)
            {
                if (OnLoadError != null)
                {
                    await OnLoadError("", e.Message);
                }

                return;
            }

            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }
        }

        /// <summary>
        /// A missing or empty cache clears both lists. For saints, every cached item must be a
        /// SaintSearchOutElement, because the filtered list is cast to it for grouping.
        /// </summary>
        protected void SearchLocalResults(string keyword)
        {
            if (_unfilteredResults == null || _unfilteredResults.Count == 0)
            {
                Results = null;
                MapPOIs = null;
                return;
            }

            var lookupList = _unfilteredResults.Where((h) => 
                    ContainsKeyword(h, keyword))
                    .ToList();

            if (QueryChurches)
            {
                SetResults(lookupList);
            }
            else
            {
                SetResults(
                    lookupList,
					GroupSaintsByLocation(lookupList.Cast<SaintSearchOutElement>().ToList()));
            }
        }

        protected bool ContainsKeyword(HolyBase item, string keyword)
        {
			var compareInfo = CultureInfo.InvariantCulture.CompareInfo;
			if (!(item is ChurchSearchOutElement))
			{
				// Any item that is not a ChurchSearchOutElement is cast to SaintSearchOutElement.
				// Both sides are uppercased, and IgnoreNonSpace ignores diacritics, so "JOSE"
				// matches a name containing "José".
				return compareInfo.IndexOf((((SaintSearchOutElement)item).Sanctify()).Name.ToUpper(), keyword.ToUpper(), CompareOptions.IgnoreNonSpace) > -1;
			}

			return compareInfo.IndexOf(((ChurchSearchOutElement)item).Name.ToUpper(), keyword.ToUpper(), CompareOptions.IgnoreNonSpace) > -1;
        }

        protected void ClearSearchResults()
        {
            // Resetting the keyword makes the next Search treat any first letter as new and call
            // the server.
            _unfilteredKeyword = null;
            _unfilteredResults = null;
            Results = null;
            MapPOIs = null;
        }

        /// <summary>
        /// Saints that are located in the same church should be grouped by their location. In that way, when creating a POI for the map view
        /// All saints that share the same location could be visualized in one unique POI.
        /// </summary>
        /// <param name="saints"></param>
		protected IList<HolyBase> GroupSaintsByLocation(IList<SaintSearchOutElement> saints)
        {
            // Returns null for no saints; SetResults then uses the result list itself as the map
            // points.
            if (saints == null || saints.Count == 0)
            {
                return null;
            }

			Dictionary<string, List<SaintSearchOutElement>> groups = new Dictionary<string, List<SaintSearchOutElement>>();
            List<HolyBase> list;
			foreach (var s in saints)
            {
				// Groups by the coordinates' text form, so saints share a point only when both
				// values format identically.
				var key = s.Latitude + ":" + s.Longitude;
				List<SaintSearchOutElement> group = null;
                if (!groups.TryGetValue(key, out group))
                {
					group = new List<SaintSearchOutElement>();
                    groups.Add(key, group);
				}

                group.Add(s);
            }

            list = new List<HolyBase>();
			foreach (var saintsAtPlace in groups.Values)
            {
				if (saintsAtPlace == null || saintsAtPlace.Count == 0)
                {
                    continue;
                }
                if (saintsAtPlace.Count == 1)
                {
                    list.Add(saintsAtPlace[0]);
                    continue;
                }

                //Temporary create a POI for a bunch of saints in the same church
                //It assumes that a church always has a saint with the same name of the church
				var first = saintsAtPlace[0];
                // Example: three saints at one point, the first titled "A", become one Ecclesia
                // named "A + 2 Santos", placed at those coordinates with the first saint's church
                // id and church name.
                var church = new Ecclesia() 
                    { 
                        PlaceId = first.ChurchId,
                        Latitude = first.Latitude,
                        Longitude = first.Longitude,
                        Parish = first.Church,
						Name = string.Format("{0} + {1} Santos", first.Title, saintsAtPlace.Count - 1)
                    };

                list.Add(church);
            }

            return list;
        }

        /// <summary>
        /// InitRepeaterCollection runs on the list before it is published. Results passes through
        /// null first, so its notifications are raised twice. MapPOIs falls back to Results when no
        /// poiList is given, as for churches.
        /// </summary>
        public void SetResults(IList<HolyBase> resultList, IList<HolyBase> poiList = null)
        {
            Utils.InitRepeaterCollection(resultList);
            Results = null;
			Results = resultList != null ? resultList.Cast<IMapPOI>().ToList() : null;
            MapPOIs = poiList != null ? poiList.Cast<IMapPOI>().ToList() : Results;
        }

		/// <summary>
		/// Lets the page force HasResults to be re-read without changing any list.
		/// </summary>
		public void Notify()
		{
			OnPropertyChanged("HasResults");
		}

    }
}

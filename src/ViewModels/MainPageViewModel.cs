/*
 * Loads the three lists a home page binds to: the signed-in user's lit candles, the saints of the
 * day and the nearest churches. Each loader raises OnLoadStart, fetches through SelbetraClient,
 * and assigns its bound property only after the whole list is built. OnLoadSuccess is raised
 * whether or not the load failed. Failures go straight to OnLoadError, not through
 * HandleException, so they never clear the session.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Selbetra.Services;
using Selbetra.EventHandlers;
using Selbetra.Helpers;
using Selbetra.Models.Objects;
using Selbetra.Session;
using Selbetra.Views.Common;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Xamarin.Forms;


namespace Selbetra.ViewModels
{
    public class MainPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Cap on how many nearby churches LoadNearbyChurches keeps.
        /// </summary>
        private const int NearbyMax = 3;

        private List<Candela> _candles;

        private List<IHolyObjectPresentation> _saints;

        private List<Ecclesia> _churches;

        private DateTime _today;

        private ICommand _dailyTapped;

        public List<Candela> Candles
        {
            get { return _candles; }
            set
            {
                _candles = value;
                OnPropertyChanged("Candles");
            }
        }

        public List<IHolyObjectPresentation> Saints
        {
            get
            {
                return _saints;
            }
            set
            {
                _saints = value;
                OnPropertyChanged("Saints");
            }
        }

        public List<Ecclesia> Churches
        {
            get
            {
                return _churches;
            }
            set
            {
                _churches = value;
                OnPropertyChanged("Churches");
            }
        }

        /// <summary>
        /// Computed from the UTC clock on each read, not from a stored value.
        /// </summary>
        public DateTime Today
        {
            get
            {
                return DateTime.UtcNow;
            }
        }

        public ICommand DailyTapped
        {
            get
            {
                return _dailyTapped;
            }
            set
            {
                _dailyTapped = value;
                OnPropertyChanged("DailyTapped");
            }
        }

        /// <summary>
        /// An unauthenticated user gets an empty Candles list. Saint and church lookups are cached
        /// by id within this call only. A failed lookup still yields a candle, with the missing
        /// side null.
        /// </summary>
        public async Task LoadCandles()
        {
            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }

            try
            {
                var candles = new List<Candela>();

                if (SelbetraSession.Instance.IsAuthenticated())
                {
                    var history = await SelbetraClient.GetLitCandles(SelbetraSession.Instance.UserId); //burning candles

                    var saintCache = new Dictionary<int, Sanctus>();
                    var churchCache = new Dictionary<int, Ecclesia>();

                    foreach (var elem in history)
                    {
                        Sanctus saint;
                        saintCache.TryGetValue(elem.SaintId, out saint);
                        Ecclesia church;
                        churchCache.TryGetValue(elem.ChurchId, out church);
                        // GetSaint and GetChurch share one try, so if the saint fetch throws, the
                        // church fetch for that entry is skipped.
                        try
                        {
                            if (saint == null)
                            {
                                saint = await SelbetraClient.GetSaint(elem.SaintId);
                                saintCache.Add(elem.SaintId, saint);
                            }


                            if (church == null)
                            {
                                church = await SelbetraClient.GetChurch(elem.ChurchId);
								churchCache.Add(elem.ChurchId, church);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            var candle = new Candela(saint, church);
                            // Only the start is converted to local time; RequestDate gets the same
                            // converted value and EndDate is copied as received.
                            DateTime startDate = TimeZoneInfo.ConvertTime(elem.StartDate, TimeZoneInfo.Local);
                            candle.StartDate = startDate;
                            candle.RequestDate = startDate;
                            candle.EndDate = elem.EndDate;
                            candle.History = elem;
                            // A candle whose saint fetch failed has no prayer to look up.
                            var prayer = candle.Saint == null ? null : await SelbetraClient.GetPagela(candle.Saint.SaintId);
                            // Keeps only the first item of the returned list, or null for a null
                            // or empty list. A failure in this lookup is not caught by the inner
                            // try, so it ends the whole load in the outer catch and Candles is not
                            // updated.
                            candle.Prayer = (prayer != null && prayer.Count > 0) ? prayer[0] : null;
                            candles.Add(candle);
                        }

                        saint = null;
                        church = null;
                    }
                }
                
                Candles = candles;  
            }
            catch (Exception e)
            {
                if (OnLoadError != null)
                {
                    await OnLoadError("", e.Message);
                }
            }

            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }
        }

        public async Task LoadDailySaints()
        {
            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }

            try
            {
                var list = await SelbetraClient.GetSaintsOfTheDay();
                var tmp = new List<IHolyObjectPresentation>();
                for (var i = 0; i < list.Count; i++)
                {
                    // Each item is converted with Sanctify before being stored, so Saints holds
                    // the converted objects.
                    tmp.Add(list[i].Sanctify());
                }

                Saints = tmp;
            }
            catch (Exception e)
            {
                if (OnLoadError != null)
                {
                    await OnLoadError("", e.Message);
                }
            }

            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }
        }

        /// <summary>
        /// The location is read before OnLoadStart; with no location the search falls back to 0,0.
        /// The third argument to NearestChurches is passed as 50.
        /// </summary>
        public async Task LoadNearbyChurches()
        {
			Platform.ILocation location = DependencyService.Get<Platform.ILocationServices>().CurrentUserLocation();

			location = location ?? new Platform.Location(0, 0);

            if (OnLoadStart != null)
            {
                await OnLoadStart();
            }

            try
            {
                var list = await SelbetraClient.NearestChurches(location.Latitude, location.Longitude, 50);
                var tmp = new List<Ecclesia>();
                // Keeps the first NearbyMax items in the order returned: for 5 results, indexes 0
                // to 2.
                for (var i = 0; i < list.Count && i < NearbyMax; i++)
                {
                    tmp.Add(list[i]);
                }

                Utils.InitRepeaterCollection(tmp);
                Churches = tmp;
            }
            catch (Exception e)
            {
                if (OnLoadError != null)
                {
                    await OnLoadError("", e.Message);
                }
            }

            if (OnLoadSuccess != null)
            {
                await OnLoadSuccess();
            }
        }
    }

}

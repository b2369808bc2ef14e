/*
 * Wraps the backend's HTTP endpoints as static async methods over lazily built, shared HttpClient
 * instances. Most methods fill a relative path template with String.Format and send it. They then
 * read the body and either deserialize it with Newtonsoft.Json or parse a bare number or boolean.
 * Calls tied to a signed-in user go through GetAuthenticated or PostAuthenticated, which attach
 * the token from SelbetraSession and turn 401 or 403 into SelbetraHttpException; lookups and
 * searches use Client directly. Image bytes come from ImageClient, and UrlForImage builds the same
 * image addresses as plain strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Selbetra.Models.In;
using Selbetra.Models.Out;
using ModernHttpClient;
using Newtonsoft.Json;
using System.Text;
using Selbetra.Models.Objects;
using Selbetra.Session;

namespace Selbetra.Services
{
	/// <summary>
	/// Carries the HTTP status of a failed authenticated call. SendAuthenticatedRequest throws it
	/// with no inner exception for 401 and 403, so callers can tell a rejected session apart from
	/// other failures.
	/// </summary>
	public class SelbetraHttpException : Exception
	{
		public HttpStatusCode StatusCode { get; set; }

		public SelbetraHttpException (string message, Exception innerException, HttpStatusCode status) : base (message, innerException)
		{
			StatusCode = status;
		}
	}
	/// <summary>
	/// All members are static, so the cached HttpClient fields are shared by every caller for the
	/// life of the process.
	/// </summary>
	public class SelbetraClient
	{
		/// <summary>
		/// These tags go in the Language header: the device UI language picks one, and any other
		/// language falls back to DEFAULT_DEVICE_LANGUAGE.
		/// </summary>
		private static string DEVICE_LANGUAGE_SPANISH = "es-ES";
		private static string DEVICE_LANGUAGE_PORTUGUESE = "pt-PT";
		private static string DEVICE_LANGUAGE_FR = "fr-FR";
		private static string DEVICE_LANGUAGE_IT = "it-IT";

		// SELBETRA_HOST, when set, points every call and image URL at another server.
		static readonly string SELBETRA_HOST = (Environment.GetEnvironmentVariable ("SELBETRA_HOST") ?? "https://www.backend.example/").TrimEnd ('/') + "/";
		/// <summary>
		/// SELBETRA_HOST always ends in exactly one slash, so appending "service/" gives a clean
		/// base. FireCandle passes this as its host override.
		/// </summary>
		static readonly string SELBETRA_HOST_VELARIO = SELBETRA_HOST + "service/";
		/// <summary>
		/// Path templates are relative to SELBETRA_HOST, and String.Format fills their numbered
		/// slots. The methods below escape free text with Uri.EscapeDataString before it goes in.
		/// </summary>
		const string LOGIN = "Utilizador/Login";
		const string CREATE_ACCOUNT = "Utilizador/CriaUtilizador?email={0}&nome={1}";
		const string SET_PASS = "Utilizador/AlterarPassword?id={0}";
		const string PASSWORD_RESET = "Account/PasswordReset?email={0}";
		const string GET_BALANCE = "Movimentos/GetSaldo?refUtilizador={0}";
		const string CHARGE_WALLET = "Movimentos/Add?refUtilizador={0}&valor={1}";
		const string GET_SCHEDULE = "Precario/GetPrecoApp";
		const string GET_FAVORITES = "Favorito/ByUser?refUtilizador={0}";
		const string GET_FAVORITES_SORTED = "Favorito/Home?refUtilizador={0}&Latitude={1}&Longitude={2}";
		const string SET_FAVORITE = "Favorito/MarcarFavorito?refUtilizador={0}&tipo={1}&ID={2}";
		const string UNSET_FAVORITE = "Favorito/RetiraFavorito?refUtilizador={0}&tipo={1}&ID={2}";
		const string CHECK_FAVORITE = "Favorito/ExisteFavorito?refUtilizador={0}&tipo={1}&ID={2}";
		const string GET_DAILY_SAINTS = "Santo/GetSantosDoDia";
		const string GET_SAINT = "Santo/Get?ID={0}";
		const string GET_CHURCH = "Igreja/Get?ID={0}";
		const string GET_NEARBY_CHURCHES = "Igreja/PorPerto?latitude={0}&longitude={1}&quantidade={2}";
		const string GET_NEARBY_SAINTS = "Santo/Search?latitude={0}&longitude={1}&quantidade={2}";
		const string GET_SAINTS_IN_CHURCH = "Santo/SantosNaIgreja?igrejaID={0}";
		const string GET_CHURCHES_WITH_SAINT = "Igreja/IgrejasComSanto?santoID={0}";
		const string QUERY_SAINTS = "Santo/Search?search={0}&quantidade={1}";
		const string QUERY_CHURCHES = "Igreja/Search?search={0}&quantidade={1}";
		const string GET_PAGELAS = "Pagela/GetBySanto?refSanto={0}";
		const string GET_CANDLE_HISTORY = "PedidoApp/Get?refUtilizador={0}";
		const string GET_CANDLE_HISTORY_BY_CHURCH = "PedidoApp/GetByIgreja?id={0}&refUtilizador={1}";
		const string GET_CANDLE_HISTORY_BY_SAINT = "PedidoApp/GetBySanto?id={0}&refUtilizador={1}";
		const string GET_LIT_CANDLES = "PedidoApp/GetVelasAcesas?refUtilizador={0}";
		const string REQ_IMAGE = "Imagem/View?ID={0}";
		const string REQ_IMAGE_SIZE = "Imagem/ViewBySize?Size={0}&ID={1}";
		/// <summary>
		/// This path is relative to SELBETRA_HOST_VELARIO, not to SELBETRA_HOST.
		/// </summary>
		const string REQ_FIRE = "api/AppRequestV2/post";

		private static string DEFAULT_DEVICE_LANGUAGE = "en-GB";
		/// <summary>
		/// Each client is built on first use by the properties below and then reused. Keeping one
		/// per purpose keeps their default headers apart.
		/// </summary>
		private static HttpClient _client;
		private static HttpClient _imageClient;
		private static HttpClient _candleClient;

		/// <summary>
		/// Lazily creates the JSON client that carries the application key and a Language header.
		/// </summary>
		protected static HttpClient Client
		{
			get { 
				if (_client == null) {
					// this is O(1), actual class instantiation is performed in ModernHttpClient
					_client = new HttpClient (new NativeMessageHandler ())
					{
						BaseAddress = new Uri (SELBETRA_HOST)
					};
					_client.DefaultRequestHeaders.Accept.Clear ();
					_client.DefaultRequestHeaders.Accept.Add (new MediaTypeWithQualityHeaderValue ("application/json"));
					_client.DefaultRequestHeaders.Add ("ApplicationKey", "YOUR_APPLICATION_KEY");

					// The Language header is chosen once, from CurrentUICulture at first use;
					// because the client is cached, a later culture change does not alter it.
					// Example: "pt" sends "pt-PT", while "de" reaches the else branch and sends
					// "en-GB".
					if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals ("es")) 
					{
						_client.DefaultRequestHeaders.Add ("Language", DEVICE_LANGUAGE_SPANISH);
					} else if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals ("pt"))
					{
						_client.DefaultRequestHeaders.Add ("Language", DEVICE_LANGUAGE_PORTUGUESE);
					} else if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals ("fr"))
					{
						_client.DefaultRequestHeaders.Add ("Language", DEVICE_LANGUAGE_FR);
					} else if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals ("it"))
					{
						_client.DefaultRequestHeaders.Add ("Language", DEVICE_LANGUAGE_IT);
					}
					else
					{
						_client.DefaultRequestHeaders.Add ("Language", DEFAULT_DEVICE_LANGUAGE);
					}
				}
				return SelbetraClient._client;
			}
		}

		/// <summary>
		/// The image client sends only Accept headers for JPEG and PNG, without the application key
		/// or the Language header.
		/// </summary>
		protected static HttpClient ImageClient
		{
			get
			{
				if (_imageClient == null)
				{
					// this is O(1), actual class instantiation is performed in ModernHttpClient
					_imageClient = new HttpClient(new NativeMessageHandler())
					{
						BaseAddress = new Uri(SELBETRA_HOST)
					};
					_imageClient.DefaultRequestHeaders.Accept.Clear();
					_imageClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("image/jpeg"));
					_imageClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("image/png"));
				}

				return SelbetraClient._imageClient;
			}
		}

		/// <summary>
		/// Uses the same headers and language choice as Client, but with SELBETRA_HOST_VELARIO as
		/// its base address.
		/// </summary>
		protected static HttpClient CandleClient
		{
			get
			{
				if (_candleClient == null)
				{
					// this is O(1), actual class instantiation is performed in ModernHttpClient
					_candleClient = new HttpClient(new NativeMessageHandler())
					{
						BaseAddress = new Uri(SELBETRA_HOST_VELARIO)
					};
					_candleClient.DefaultRequestHeaders.Accept.Clear();
					_candleClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
					_candleClient.DefaultRequestHeaders.Add("ApplicationKey", "YOUR_APPLICATION_KEY");

					if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals ("es")) 
					{
						_candleClient.DefaultRequestHeaders.Add ("Language", DEVICE_LANGUAGE_SPANISH);
					} else if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals ("pt"))
					{
						_candleClient.DefaultRequestHeaders.Add ("Language", DEVICE_LANGUAGE_PORTUGUESE);
					} else if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals ("fr"))
					{
						_candleClient.DefaultRequestHeaders.Add ("Language", DEVICE_LANGUAGE_FR);
					} else if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals ("it"))
					{
						_candleClient.DefaultRequestHeaders.Add ("Language", DEVICE_LANGUAGE_IT);
					}
					else
					{
						_candleClient.DefaultRequestHeaders.Add ("Language", DEFAULT_DEVICE_LANGUAGE);
					}
				}

				return SelbetraClient._candleClient;
			}
		}

		/// <summary>
		/// Adds the session token as ValidationToken only when one exists, so signed-out calls
		/// still go out without it. A 401 or 403 becomes SelbetraHttpException with the
		/// AuthenticationError text. Any other non-2xx status makes EnsureSuccessStatusCode throw
		/// HttpRequestException.
		/// </summary>
		static async Task<HttpResponseMessage> SendAuthenticatedRequest (HttpRequestMessage request)
		{
			var token = SelbetraSession.Instance.SessionToken;
			if (!string.IsNullOrEmpty (token)) {
				request.Headers.Add ("ValidationToken", token);
			}
			// The request carries an absolute URI, so Client's BaseAddress is ignored and the host
			// chosen by the caller wins.
			var response = await Client.SendAsync (request);
			if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden) {
				throw new SelbetraHttpException (AppResources.AuthenticationError, null, response.StatusCode);
			}
			response.EnsureSuccessStatusCode ();
			return response;
		}

		/// <summary>
		/// Builds an absolute address from the host override or SELBETRA_HOST. Content may be null
		/// for endpoints that take all their input in the query string.
		/// </summary>
		static async Task<HttpResponseMessage> PostAuthenticated (string uri, HttpContent content = null, string host = null)
		{
			var request = new HttpRequestMessage (HttpMethod.Post, (host ?? SELBETRA_HOST) + uri) {
				Content = content
			};
			return await SendAuthenticatedRequest (request);
		}

		/// <summary>
		/// GET counterpart of PostAuthenticated, with the same token and status handling.
		/// </summary>
		static async Task<HttpResponseMessage> GetAuthenticated (string uri, HttpContent content = null, string host = null)
		{
			var request = new HttpRequestMessage (HttpMethod.Get, (host ?? SELBETRA_HOST) + uri) {
				Content = content
			};
			return await SendAuthenticatedRequest (request);
		}

		/// <summary>
		/// Posts the request as UTF-8 JSON to REQ_FIRE on the service host, with offset sent as
		/// Timespan. The reply is deserialized into FireCandleOut only after the status checks in
		/// SendAuthenticatedRequest pass.
		/// </summary>
		public static async Task<FireCandleOut> FireCandle (int saintId, int churchId, int offset, int quantity, int userId)
		{
			var add = new FireCandleIn {
				UserId = userId,
				SaintId = saintId,
				ChurchId = churchId,
				Timespan = offset,
				Quantity = quantity
			};

			var content = new StringContent (JsonConvert.SerializeObject (add), Encoding.UTF8, "application/json");
			var response = await PostAuthenticated (REQ_FIRE, content, host:SELBETRA_HOST_VELARIO);
			var rcontent = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<FireCandleOut> (rcontent);
		}

		/// <summary>
		/// Sends the credentials as HTTP Basic: base64 of "email:password", with no session token.
		/// No status check is made, so whatever body the server returns is deserialized into
		/// LoginOut.
		/// </summary>
		public static async Task<LoginOut> Authenticate (string email, string password)
		{
			var httpRequestMessage = new HttpRequestMessage ();
			httpRequestMessage.RequestUri = new Uri (SELBETRA_HOST + LOGIN);
			httpRequestMessage.Method = HttpMethod.Post;
			var authData = Convert.ToBase64String (Encoding.UTF8.GetBytes (email + ":" + password));
			httpRequestMessage.Headers.Add ("Authorization", "Basic " + authData);
			var response = await Client.SendAsync (httpRequestMessage);
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<LoginOut> (content);
		}

		/// <summary>
		/// Unauthenticated call: email and name are escaped into the query, and null becomes an
		/// empty string. As with Authenticate, the body is deserialized whatever the status.
		/// </summary>
		public static async Task<GenericOut> CreateUser (string email, string password, string name = "")
		{
			var new_uri = String.Format (CREATE_ACCOUNT, Uri.EscapeDataString (email ?? string.Empty), Uri.EscapeDataString (name ?? string.Empty));
			// The password goes in the form body, not in the address that servers and proxies log.
			var form = new FormUrlEncodedContent (new Dictionary<string, string> { { "password", password ?? string.Empty } });
			var response = await Client.PostAsync (new_uri, form);
			var raw = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<GenericOut> (raw);
		}

		/// <summary>
		/// Authenticated POST with the new password in the "pass" form field and the current one in
		/// "passAntiga", which keeps both out of the address.
		/// </summary>
		public static async Task<GenericOut> SetPassword (string password, string oldPassword, int userId)
		{
			var new_uri = String.Format (SET_PASS, userId);
			var form = new FormUrlEncodedContent (new Dictionary<string, string> { { "pass", password ?? string.Empty }, { "passAntiga", oldPassword ?? string.Empty } });
			var response = await PostAuthenticated (new_uri, form);
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<GenericOut> (content);
		}


		/// <summary>
		/// Unauthenticated POST with no body; the escaped email is the only input sent.
		/// </summary>
		public static async Task<GenericOut> ResetPassword (string email, int? userId = null)
		{
			var new_uri = String.Format (PASSWORD_RESET, Uri.EscapeDataString (email ?? string.Empty));
			var response = await Client.PostAsync (new_uri, null);
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<GenericOut> (content);
		}


		/// <summary>
		/// The body must be a bare number with a dot as decimal separator. InvariantCulture makes
		/// "12.50" read as 12.50 under any device culture, while a quoted or comma value throws
		/// FormatException.
		/// </summary>
		public static async Task<decimal> GetBalance (int userId)
		{
			var new_uri = String.Format (GET_BALANCE, userId);
			var response = await GetAuthenticated (new_uri);
			var content = await response.Content.ReadAsStringAsync ();
			return decimal.Parse (content, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Maps a store product id to a candle count: the five listed ids give 1, 5, 10, 20 or 50.
		/// Any other id leaves 0, which is still passed on. A userId that is null or below 1 is
		/// replaced by the session user.
		/// </summary>
		public static async Task<GenericOut> ChargeWallet (string productId, int? userId = null)
		{
			userId = (userId.GetValueOrDefault () < 1) ? SelbetraSession.Instance.UserId : userId;

			decimal nrCandles = 0;

			if (productId == "com.drariria.selbetra.001c")
				nrCandles = 1;
			else if (productId == "com.drariria.selbetra.05c")
				nrCandles = 5;
			else if (productId == "com.drariria.selbetra.10c")
				nrCandles = 10;
			else if (productId == "com.drariria.selbetra.20c")
				nrCandles = 20;
			else if (productId == "com.drariria.selbetra.50c")
				nrCandles = 50;

			// Example: the ten-candle product with no userId and session user 7 calls
			// ChargeWallet(10, 7).
			return await ChargeWallet (nrCandles, userId);
		}

		public static async Task<GenericOut> ChargeWallet (decimal nrCandles, int? userId = null)
		{
			// Repeats the fallback, so direct calls with a missing or non-positive id also charge
			// the session user.
			userId = (userId.GetValueOrDefault () < 1) ? SelbetraSession.Instance.UserId : userId;

			// Example: 10 candles for user 7 gives "Movimentos/Add?refUtilizador=7&valor=10".
			var new_uri = String.Format (CHARGE_WALLET, userId, nrCandles);
			var response = await PostAuthenticated (new_uri);
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<GenericOut> (content);
		}

		/// <summary>
		/// Reads the price as a bare invariant-culture number, with the same format rules as
		/// GetBalance.
		/// </summary>
		public static async Task<decimal> GetCost (int? userId = null)
		{   
			var response = await GetAuthenticated (GET_SCHEDULE);
			var content = await response.Content.ReadAsStringAsync ();
			return decimal.Parse (content, CultureInfo.InvariantCulture);
		}

		public static async Task<List<ChurchSearchOutElement>> NearestChurches (double latitude, double longitude, int quantity = 50, int? userId = null)
		{
			// InvariantCulture keeps a dot in the coordinates, so 38.7 stays "38.7" under a
			// Portuguese UI culture rather than becoming "38,7". A non-2xx status throws
			// HttpRequestException.
			var response = await Client.GetAsync (string.Format (CultureInfo.InvariantCulture, GET_NEARBY_CHURCHES, latitude, longitude, quantity));
			response.EnsureSuccessStatusCode ();

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<ChurchSearchOutElement>> (content);
		}

		public static async Task<List<SaintSearchOutElement>> NearestSaints (double latitude, double longitude, int quantity = 50, int? userId = null)
		{
			var response = await Client.GetAsync (string.Format (CultureInfo.InvariantCulture, GET_NEARBY_SAINTS, latitude, longitude, quantity));
			response.EnsureSuccessStatusCode ();

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<SaintSearchOutElement>> (content);
		}

		/// <summary>
		/// The query is escaped, and null becomes empty. Position is appended only when both
		/// coordinates are given, so passing only latitude searches without position.
		/// </summary>
		public static async Task<List<ChurchSearchOutElement>> SearchChurch (string query, int quantity = 50, double? latitude = null, double? longitude = null, int? userId = null)
		{
			var uri = string.Format (CultureInfo.InvariantCulture, QUERY_CHURCHES, Uri.EscapeDataString (query ?? string.Empty), quantity);

			// add position params if they're present
			if (latitude != null && longitude != null) {
				uri += string.Format (CultureInfo.InvariantCulture, "&latitude={0}&longitude={1}", latitude.GetValueOrDefault (), longitude.GetValueOrDefault ());
			}

			var response = await Client.GetAsync (uri);

			response.EnsureSuccessStatusCode ();

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<ChurchSearchOutElement>> (content);
		}

		/// <summary>
		/// Same escaping and position rules as SearchChurch, applied to the saint search path.
		/// </summary>
		public static async Task<List<SaintSearchOutElement>> SearchSaints (string query, int quantity = 50, double? latitude = null, double? longitude = null, int? userId = null)
		{
			var uri = string.Format (CultureInfo.InvariantCulture, QUERY_SAINTS, Uri.EscapeDataString (query ?? string.Empty), quantity);

			// add position params if they're present
			if (latitude != null && longitude != null) {
				uri += string.Format (CultureInfo.InvariantCulture, "&latitude={0}&longitude={1}", latitude.GetValueOrDefault (), longitude.GetValueOrDefault ());
			}

			var response = await Client.GetAsync (uri);
			response.EnsureSuccessStatusCode ();


			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<SaintSearchOutElement>> (content);
		}

		public static async Task<ChurchSearchOutElement> GetChurch (int placeId, int? userId = null)
		{
			// Unauthenticated lookup that throws HttpRequestException on a non-2xx status.
			var response = await Client.GetAsync (String.Format (GET_CHURCH, placeId));
			response.EnsureSuccessStatusCode ();
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<ChurchSearchOutElement> (content);
		}

		public static async Task<SaintSearchOutElement> GetSaint (int saintId, int? userId = null)
		{
			var response = await Client.GetAsync (String.Format (GET_SAINT, saintId));
			response.EnsureSuccessStatusCode ();
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<SaintSearchOutElement> (content);
		}

		/// <summary>
		/// Any failure, whether network, status body or JSON, is caught and returns null. Callers
		/// must handle null as well as an empty list.
		/// </summary>
		public static async Task<List<FavoritesOutElement>> GetSaintsOfTheDay (int? userId = null)
		{
			try
			{
				var response = await Client.GetAsync (GET_DAILY_SAINTS);
				var content = await response.Content.ReadAsStringAsync ();
				return JsonConvert.DeserializeObject<List<FavoritesOutElement>> (content);
			}
			catch (Exception)
			{
				return null;				
			}
		}

		public static async Task<List<SaintSearchOutElement>> SaintsInChurch (int placeId, double latitude = 0, double longitude = 0, int? userId = null)
		{

			// There is no status check, so the body is deserialized as received; a body that is
			// not a JSON list makes DeserializeObject throw.
			var response = await Client.GetAsync (string.Format (CultureInfo.InvariantCulture, GET_SAINTS_IN_CHURCH, placeId));

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<SaintSearchOutElement>> (content);

		}

		public static async Task<List<RelatedChurchesOutElement>> ChurchesWithSaint (int saintId, int? userId = null)
		{
			// As in SaintsInChurch, there is no status check before deserializing.
			var response = await Client.GetAsync (String.Format (GET_CHURCHES_WITH_SAINT, saintId));

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<RelatedChurchesOutElement>> (content);
		}

		public static async Task<List<FavoritesOutElement>> GetFavorites (int userId)
		{
			// Authenticated call, so a 401 or 403 surfaces as SelbetraHttpException.
			var response = await GetAuthenticated (String.Format (GET_FAVORITES, userId));

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<FavoritesOutElement>> (content);
		}

		public static async Task<List<FavoritesOutElement>> GetNearestFavorites (double latitude = 0, double longitude = 0, int? userId = null)
		{
			// A null userId is sent as 0, and the coordinates default to 0 and are formatted with
			// invariant culture.
			var response = await GetAuthenticated (String.Format (CultureInfo.InvariantCulture, GET_FAVORITES_SORTED, userId.GetValueOrDefault (), latitude, longitude));

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<FavoritesOutElement>> (content);
		}

		public static async Task<GenericOut> SetFavorite (HolyObjectType type, int oid, int userId)
		{
			// The enum goes in tipo as its integer, so Place sends 1 and Candle sends 99; ID
			// carries the object id.
			var uri = String.Format (SET_FAVORITE, userId, (int)type, oid);
			var response = await PostAuthenticated (uri);
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<GenericOut> (content);
		}

		public static async Task<GenericOut> UnsetFavorite (HolyObjectType type, int oid, int userId)
		{
			// Mirror of SetFavorite, using the same query layout.
			var uri = String.Format (UNSET_FAVORITE, userId, (int)type, oid);
			var response = await PostAuthenticated (uri);
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<GenericOut> (content);
		}

		public static async Task<Boolean> CheckFavorite (HolyObjectType type, int oid, int userId)
		{
			var uri = String.Format (CHECK_FAVORITE, userId, (int)type, oid);
			var response = await GetAuthenticated (uri);
			var content = await response.Content.ReadAsStringAsync ();
			// bool.Parse accepts "true" or "false" in any letter case, with surrounding
			// whitespace. A JSON-quoted value or any other text throws FormatException.
			return bool.Parse (content);
		}

		public static async Task<List<PagelaOutElement>> GetPagela (int saintId)
		{
			var response = await Client.GetAsync (String.Format (GET_PAGELAS, saintId));
			response.EnsureSuccessStatusCode ();

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<PagelaOutElement>> (content);
		}

		public static async Task<List<CandleHistoryOutElement>> GetCandleHistory (int userId)
		{
			// The history calls and GetLitCandles share one shape: an authenticated GET followed
			// by list deserialization.
			var response = await GetAuthenticated (String.Format (GET_CANDLE_HISTORY, userId));

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<CandleHistoryOutElement>> (content);
		}

		public static async Task<List<CandleHistoryOutElement>> GetSaintCandleHistory (int saintId, int userId)
		{
			var response = await GetAuthenticated (String.Format (GET_CANDLE_HISTORY_BY_SAINT, saintId, userId));

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<CandleHistoryOutElement>> (content);
		}

		public static async Task<List<CandleHistoryOutElement>> GetChurchCandleHistory (int churchId, int userId)
		{
			var response = await GetAuthenticated (String.Format (GET_CANDLE_HISTORY_BY_CHURCH, churchId, userId));

			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<CandleHistoryOutElement>> (content);
		}

		public static async Task<List<CandleHistoryOutElement>> GetLitCandles (int userId)
		{
			var response = await GetAuthenticated (String.Format (GET_LIT_CANDLES, userId));
			var content = await response.Content.ReadAsStringAsync ();
			return JsonConvert.DeserializeObject<List<CandleHistoryOutElement>> (content);
		}

		/// <summary>
		/// Reads the whole response stream into a byte array whose size comes from the stream's
		/// Length.
		/// </summary>
		[Obsolete]
		public static async Task<byte[]> GetImage (int imageId, int? userId = null)
		{
			var response = await ImageClient.GetAsync (String.Format (REQ_IMAGE, imageId));
			var s = await response.Content.ReadAsStreamAsync ();
			byte[] contentsinbyte = new byte[s.Length];
			s.Read (contentsinbyte, 0, contentsinbyte.Length);
			return contentsinbyte;
		}

		public static async Task<byte[]> GetImageSize (int imageId, ImageKind size = ImageKind.Fullscreen, int? userId = null)
		{
			
			// Example: size Banner with image 15 requests "Imagem/ViewBySize?Size=2&ID=15". An
			// omitted size means Fullscreen, value 1.
			var response = await ImageClient.GetAsync (String.Format (REQ_IMAGE_SIZE, (int)size, imageId));
			var s = await response.Content.ReadAsStreamAsync ();
			byte[] contentsinbyte = new byte[s.Length];
			s.Read (contentsinbyte, 0, contentsinbyte.Length);
			return contentsinbyte;
		}

		public static String UrlForImage(int imageId)
		{
			// Builds the absolute image address without sending a request, so none of the client
			// headers go with it.
			return SELBETRA_HOST + String.Format (REQ_IMAGE, imageId);
		}

		public static String UrlForImage (int imageId, ImageKind size)
		{
			// Uses the same path as GetImageSize; for example, image 15 with ImageKind.List ends
			// in "ViewBySize?Size=3&ID=15".
			return SELBETRA_HOST + String.Format (REQ_IMAGE_SIZE, (int)size, imageId);
		}
	}
}

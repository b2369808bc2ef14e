// Stand-in for the app's server, which cannot be had here: every address of src/Services/ApiClient.cs,
// answered from data.json (churches, saints with their feast days and churches, one prayer per saint)
// and from accounts, balances, favourites and candles kept in memory. Listens on 127.0.0.1 only.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server.Build(args).Run();
        }
    }

    public static class Server
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        const decimal Price = 1;
        static readonly TimeSpan BurnTime = TimeSpan.FromMinutes(30);
        // A 1x1 transparent PNG: every image is this placeholder.
        static readonly byte[] Placeholder = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(DefaultUrl);
            }
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            var store = new Store(JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))));
            Map(app, store);
            return app;
        }

        static void Map(WebApplication app, Store s)
        {
            // Accounts
            app.MapPost("/Utilizador/Login", (HttpRequest r) =>
            {
                var header = r.Headers.Authorization.ToString();
                var pair = header.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))) : ":";
                var email = pair.Substring(0, pair.IndexOf(':'));
                var user = s.Users.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
                if (user == null || user.Password != pair.Substring(pair.IndexOf(':') + 1))
                {
                    return Results.Json(new { Ok = false, Message = Text(r, "login"), Value = (string)null, ValidationToken = (string)null });
                }
                user.Token = Guid.NewGuid().ToString("N");
                return Results.Json(new { Ok = true, Message = (string)null, Value = user.Id.ToString(), ValidationToken = user.Token });
            });
            // Passwords come in the form body, never in the address.
            app.MapPost("/Utilizador/CriaUtilizador", async (HttpRequest r, string email) =>
            {
                var password = (await r.ReadFormAsync())["password"].ToString();
                if (string.IsNullOrWhiteSpace(email) || s.Users.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)))
                {
                    return Generic(false, Text(r, "taken"));
                }
                var user = new User { Id = s.Users.Count + 1, Email = email, Password = password };
                s.Users.Add(user);
                return Generic(true, null, user.Id.ToString());
            });
            app.MapPost("/Utilizador/AlterarPassword", async (HttpRequest r, int id) =>
            {
                var form = await r.ReadFormAsync();
                return s.Authorized(r, id, user =>
                {
                    if (user.Password != form["passAntiga"].ToString())
                    {
                        return Generic(false, Text(r, "password"));
                    }
                    user.Password = form["pass"].ToString();
                    return Generic(true, null);
                });
            });
            app.MapPost("/Account/PasswordReset", (HttpRequest r, string email) =>
                s.Users.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)) ? Generic(true, null) : Generic(false, Text(r, "unknown")));

            // Wallet and price
            app.MapGet("/Movimentos/GetSaldo", (HttpRequest r, int refUtilizador) => s.Authorized(r, refUtilizador, user => Number(user.Balance)));
            app.MapPost("/Movimentos/Add", (HttpRequest r, int refUtilizador, string valor) => s.Authorized(r, refUtilizador, user =>
            {
                user.Balance += decimal.Parse(valor.Replace(',', '.'), CultureInfo.InvariantCulture);
                return Generic(true, null, Number(user.Balance).ToString());
            }));
            app.MapGet("/Precario/GetPrecoApp", () => Number(Price));

            // Favourites
            app.MapGet("/Favorito/ByUser", (HttpRequest r, int refUtilizador) => s.Authorized(r, refUtilizador, user => Results.Json(s.Favorites(user, null))));
            app.MapGet("/Favorito/Home", (HttpRequest r, int refUtilizador, double latitude, double longitude) =>
                s.Authorized(r, refUtilizador, user => Results.Json(s.Favorites(user, (latitude, longitude)))));
            app.MapPost("/Favorito/MarcarFavorito", (HttpRequest r, int refUtilizador, int tipo, int ID) => s.Authorized(r, refUtilizador, user =>
            {
                var known = tipo == 0 ? s.Saint(ID) != null : s.Church(ID) != null;
                if (known)
                {
                    user.Favorites.Add((tipo, ID));
                }
                return Generic(known, null);
            }));
            app.MapPost("/Favorito/RetiraFavorito", (HttpRequest r, int refUtilizador, int tipo, int ID) =>
                s.Authorized(r, refUtilizador, user => Generic(user.Favorites.Remove((tipo, ID)), null)));
            app.MapGet("/Favorito/ExisteFavorito", (HttpRequest r, int refUtilizador, int tipo, int ID) =>
                s.Authorized(r, refUtilizador, user => Results.Text(user.Favorites.Contains((tipo, ID)) ? "true" : "false")));

            // Saints, churches, prayers
            app.MapGet("/Santo/GetSantosDoDia", () => Results.Json(s.SaintsOfTheDay(DateTime.Now).Select(x => s.FavoriteRow(0, x["ID"].GetValue<int>()))));
            app.MapGet("/Santo/Get", (int ID) => s.Saint(ID) == null ? Results.NotFound() : Results.Json(s.SaintRows(ID).FirstOrDefault() ?? s.SaintRow(ID, null)));
            app.MapGet("/Igreja/Get", (int ID) => s.Church(ID) == null ? Results.NotFound() : Results.Json(s.ChurchRow(ID)));
            app.MapGet("/Igreja/PorPerto", (double latitude, double longitude, int quantidade) =>
                Results.Json(s.Nearest(s.ChurchIds().Select(s.ChurchRow), (latitude, longitude)).Take(quantidade)));
            app.MapGet("/Igreja/Search", (string search, int quantidade, double? latitude, double? longitude) =>
                Results.Json(s.Nearest(s.ChurchIds().Select(s.ChurchRow).Where(c => Store.Contains(c["Nome"], search)), Position(latitude, longitude)).Take(quantidade)));
            app.MapGet("/Santo/Search", (string search, int quantidade, double? latitude, double? longitude) =>
                Results.Json(s.Nearest(s.SaintIds().SelectMany(s.SaintRows).Where(x => search == null || Store.Contains(x["Santo"], search)), Position(latitude, longitude)).Take(quantidade)));
            app.MapGet("/Santo/SantosNaIgreja", (int igrejaID) => Results.Json(s.SaintIds().SelectMany(s.SaintRows).Where(x => (int)x["IgrejaID"] == igrejaID)));
            app.MapGet("/Igreja/IgrejasComSanto", (int santoID) => Results.Json(s.SaintRows(santoID).Select(x =>
            {
                var row = s.ChurchRow((int)x["IgrejaID"]);
                row["Igreja"] = row["Nome"]?.ToString();
                row["Santo"] = x["Santo"]?.ToString();
                return row;
            })));
            app.MapGet("/Pagela/GetBySanto", (int refSanto) => Results.Json(s.Prayers(refSanto)));

            // Candles
            app.MapGet("/PedidoApp/Get", (HttpRequest r, int refUtilizador) => s.Authorized(r, refUtilizador, user => Results.Json(s.Candles(user, c => true))));
            app.MapGet("/PedidoApp/GetByIgreja", (HttpRequest r, int id, int refUtilizador) => s.Authorized(r, refUtilizador, user => Results.Json(s.Candles(user, c => c.ChurchId == id))));
            app.MapGet("/PedidoApp/GetBySanto", (HttpRequest r, int id, int refUtilizador) => s.Authorized(r, refUtilizador, user => Results.Json(s.Candles(user, c => c.SaintId == id))));
            app.MapGet("/PedidoApp/GetVelasAcesas", (HttpRequest r, int refUtilizador) =>
                s.Authorized(r, refUtilizador, user => Results.Json(s.Candles(user, c => c.Start <= DateTime.UtcNow && DateTime.UtcNow < c.End))));
            app.MapPost("/service/api/AppRequestV2/post", (HttpRequest r, JsonObject body) => s.Authorized(r, (int)body["u"], user =>
            {
                int saintId = (int)body["i"], churchId = (int)body["g"], offset = (int)body["s"], quantity = (int)body["q"];
                var state = 4;
                Candle candle = null;
                if (s.Saint(saintId) != null && s.Church(churchId) != null && quantity > 0)
                {
                    if (user.Balance < Price * quantity)
                    {
                        state = 5;
                    }
                    else
                    {
                        user.Balance -= Price * quantity;
                        var start = DateTime.UtcNow.AddMinutes(Math.Max(offset, 0));
                        candle = new Candle { Id = s.AllCandles.Count + 1, UserId = user.Id, SaintId = saintId, ChurchId = churchId, Quantity = quantity, Start = start, End = start + BurnTime };
                        s.AllCandles.Add(candle);
                        state = offset > 0 ? 3 : 1;
                    }
                }
                return Results.Json(new { m = 0, i = candle?.Id ?? 0, d = (candle?.Start ?? DateTime.UtcNow).ToString("o"), v = state });
            }));

            // Images
            app.MapGet("/Imagem/View", (int ID) => Results.Bytes(Placeholder, "image/png"));
            app.MapGet("/Imagem/ViewBySize", (int Size, int ID) => Results.Bytes(Placeholder, "image/png"));
        }

        static (double, double)? Position(double? latitude, double? longitude)
        {
            return latitude.HasValue && longitude.HasValue ? (latitude.Value, longitude.Value) : null;
        }

        static IResult Generic(bool ok, string message, string value = null)
        {
            return Results.Json(new { Ok = ok, Message = message, Value = value });
        }

        static IResult Number(decimal value)
        {
            return Results.Text(value.ToString(CultureInfo.InvariantCulture));
        }

        // The server's messages follow the Language header the app sends.
        static string Text(HttpRequest r, string key)
        {
            var language = r.Headers["Language"].ToString();
            var i = language.StartsWith("pt") ? 1 : language.StartsWith("fr") ? 2 : language.StartsWith("it") ? 3 : 0;
            var texts = new Dictionary<string, string[]>
            {
                ["login"] = new[] { "Wrong email or password.", "Email ou palavra-passe errados.", "E-mail ou mot de passe incorrect.", "Email o password errati." },
                ["taken"] = new[] { "This email is already registered.", "Este email já está registado.", "Cet e-mail est déjà enregistré.", "Questa email è già registrata." },
                ["password"] = new[] { "The current password is wrong.", "A palavra-passe atual está errada.", "Le mot de passe actuel est incorrect.", "La password attuale è errata." },
                ["unknown"] = new[] { "No account has this email.", "Não existe nenhuma conta com este email.", "Aucun compte n'a cet e-mail.", "Nessun account ha questa email." },
            };
            return texts[key][i];
        }
    }

    public class User
    {
        public int Id;
        public string Email;
        public string Password;
        public string Token;
        public decimal Balance;
        public HashSet<(int, int)> Favorites = new HashSet<(int, int)>();
    }

    public class Candle
    {
        public int Id, UserId, SaintId, ChurchId, Quantity;
        public DateTime Start, End;
    }

    public class Store
    {
        readonly JsonNode _data;
        public readonly List<User> Users = new List<User>();
        public readonly List<Candle> AllCandles = new List<Candle>();

        public Store(JsonNode data)
        {
            _data = data;
        }

        public IResult Authorized(HttpRequest r, int userId, Func<User, IResult> handler)
        {
            var token = r.Headers["ValidationToken"].ToString();
            var user = Users.FirstOrDefault(u => u.Token != null && u.Token == token);
            // Without the user's token, or with another user's id, the call is refused.
            if (user == null || (userId > 0 && userId != user.Id))
            {
                return Results.StatusCode((int)HttpStatusCode.Unauthorized);
            }
            return handler(user);
        }

        public JsonNode Saint(int id) => _data["saints"].AsArray().FirstOrDefault(x => (int)x["ID"] == id);

        public JsonNode Church(int id) => _data["churches"].AsArray().FirstOrDefault(x => (int)x["ID"] == id);

        public IEnumerable<int> SaintIds() => _data["saints"].AsArray().Select(x => (int)x["ID"]);

        public IEnumerable<int> ChurchIds() => _data["churches"].AsArray().Select(x => (int)x["ID"]);

        public JsonObject ChurchRow(int id)
        {
            var c = Church(id);
            return new JsonObject { ["ID"] = id, ["Nome"] = (string)c["Nome"], ["Localidade"] = (string)c["Localidade"], ["Latitude"] = (double)c["Latitude"], ["Longitude"] = (double)c["Longitude"], ["refImagem"] = 100 + id };
        }

        /// <summary>A saint as found in one church: one row per church it is in.</summary>
        public IEnumerable<JsonObject> SaintRows(int id) => Saint(id)["Igrejas"].AsArray().Select(c => SaintRow(id, (int)c));

        public JsonObject SaintRow(int id, int? churchId)
        {
            var saint = Saint(id);
            var row = new JsonObject { ["ID"] = id, ["Santo"] = (string)saint["Santo"], ["Nome"] = (string)saint["Santo"], ["refImagem"] = 200 + id };
            if (churchId != null)
            {
                var church = ChurchRow(churchId.Value);
                row["Igreja"] = (string)church["Nome"];
                row["IgrejaID"] = churchId.Value;
                row["Localidade"] = (string)church["Localidade"];
                row["Latitude"] = (double)church["Latitude"];
                row["Longitude"] = (double)church["Longitude"];
            }
            return row;
        }

        /// <summary>Today's feast, else the next feast in the calendar.</summary>
        public IEnumerable<JsonNode> SaintsOfTheDay(DateTime day)
        {
            var saints = _data["saints"].AsArray();
            for (var i = 0; i < 366; i++)
            {
                var feast = day.AddDays(i).ToString("MM-dd");
                var found = saints.Where(x => (string)x["Festa"] == feast).ToList();
                if (found.Count > 0)
                {
                    return found;
                }
            }
            return Enumerable.Empty<JsonNode>();
        }

        public JsonObject FavoriteRow(int type, int id)
        {
            var row = type == 0 ? SaintRows(id).First() : ChurchRow(id);
            return new JsonObject { ["ID"] = id, ["Nome"] = (string)(row["Santo"] ?? row["Nome"]), ["Tipo"] = type, ["Localidade"] = (string)row["Localidade"], ["refImagem"] = (int)row["refImagem"], ["Latitude"] = (double)row["Latitude"], ["Longitude"] = (double)row["Longitude"] };
        }

        public IEnumerable<JsonObject> Favorites(User user, (double, double)? position)
        {
            return Nearest(user.Favorites.Select(f => FavoriteRow(f.Item1, f.Item2)), position);
        }

        public IEnumerable<JsonObject> Prayers(int saintId)
        {
            return _data["prayers"].AsArray().Select((p, i) => (p, i)).Where(x => (int)x.p["refSanto"] == saintId)
                .Select(x => new JsonObject { ["ID"] = x.i + 1, ["Nome"] = (string)x.p["Nome"], ["Texto"] = (string)x.p["Texto"], ["refSanto"] = saintId, ["refImagem"] = 200 + saintId });
        }

        public IEnumerable<JsonObject> Candles(User user, Func<Candle, bool> filter)
        {
            return AllCandles.Where(c => c.UserId == user.Id && filter(c)).Select(c => new JsonObject
            {
                ["ID"] = c.Id, ["refSanto"] = c.SaintId, ["refIgreja"] = c.ChurchId, ["Santo"] = (string)Saint(c.SaintId)["Santo"],
                ["Igreja"] = (string)Church(c.ChurchId)["Nome"], ["refImagem"] = 200 + c.SaintId, ["Quantidade"] = c.Quantity,
                ["DataInicio"] = c.Start, ["DataFim"] = c.End,
            });
        }

        /// <summary>Nearest first when a position is given; else as they are.</summary>
        public IEnumerable<JsonObject> Nearest(IEnumerable<JsonObject> rows, (double, double)? position)
        {
            if (position == null)
            {
                return rows;
            }
            return rows.OrderBy(x => Distance(position.Value, ((double)x["Latitude"], (double)x["Longitude"])));
        }

        static double Distance((double, double) a, (double, double) b)
        {
            double Rad(double d) => d * Math.PI / 180;
            var h = Math.Pow(Math.Sin(Rad(b.Item1 - a.Item1) / 2), 2) + Math.Cos(Rad(a.Item1)) * Math.Cos(Rad(b.Item1)) * Math.Pow(Math.Sin(Rad(b.Item2 - a.Item2) / 2), 2);
            return 2 * 6371 * Math.Asin(Math.Sqrt(h));
        }

        /// <summary>Case and accents ignored: "fat" is in "Santuário de Fátima".</summary>
        public static bool Contains(JsonNode name, string text)
        {
            return Fold((string)name).Contains(Fold(text ?? ""));
        }

        static string Fold(string s)
        {
            return new string(s.Normalize(NormalizationForm.FormD).Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray()).ToUpperInvariant();
        }
    }
}

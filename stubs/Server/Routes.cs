// Stand-in for the SSO, facade, map token, FAQ, connectivity, directions and store servers.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Response;

namespace OBRIVIK.MOB.PRO.Stubs
{
    public partial class Server
    {
        #region SSO
        /// <summary>
        /// Decrypts user and password with the service key and the given IV; SUCCESS opens a session.
        /// </summary>
        Reply Login(HttpListenerRequest request, string body)
        {
            var json = ParseObject(body);
            if (json.Value<int?>("encryptionType") is int type && type != Constants.ENCRYPTION_TYPE)
            {
                throw new Refusal(400, "Unknown encryptionType " + type);
            }
            var iv = json.Value<string>("iv") ?? Settings.ServiceIV;
            var login = Decrypt(Get<string>(json, "user"), Settings.ServiceKey, iv);
            var password = Decrypt(Get<string>(json, "pass"), Settings.ServiceKey, iv);
            var user = State.Users.FirstOrDefault(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase) && u.Password == password);
            if (user == null)
            {
                return Json(new LoginResponse { Status = "DENIED", MessageResponse = "DENIED" });
            }
            var token = Guid.NewGuid().ToString("N");
            State.Sessions[token] = user;
            return Json(new LoginResponse
            {
                Status = "SUCCESS",
                Token = token,
                FactoryConfig = new FactoryConfigDTO { AnyFactoryClient = false, Factory = user.Factory },
                MessageResponse = "SUCCES"
            });
        }

        /// <summary>
        /// The user of the request's "token", or null.
        /// </summary>
        User FindSession(JObject json)
        {
            var token = json.Value<string>("token");
            return token != null && State.Sessions.TryGetValue(token, out var user) ? user : null;
        }

        User SessionUser(JObject json)
        {
            return FindSession(json) ?? throw new Refusal(401, "Unknown token");
        }

        /// <summary>
        /// The signed-in user's access, with its accounts as entity grants under its role.
        /// </summary>
        Reply Permissions(HttpListenerRequest request, string body)
        {
            var user = FindSession(ParseObject(body));
            if (user == null)
            {
                return Json(new PermissionsResponse { MessageResponse = "DENIED" }, 401);
            }
            var role = State.Roles.FirstOrDefault(r => r.RoleIdentification == user.RoleIdentification);
            int.TryParse(Settings.ProductIdentifier, out var product);
            return Json(new PermissionsResponse
            {
                MessageResponse = "SUCCES",
                Access = new AccessDTO
                {
                    UserIdentifier = user.UserIdentification.ToString(CultureInfo.InvariantCulture),
                    Email = user.Email,
                    FistName = user.FirstName,
                    LastName = user.LastName,
                    Login = user.Login,
                    FlagState = true,
                    EntityGrantListSesion = State.Accounts.Where(a => user.Accounts.Contains(a.CorporateLevelIdentifier)).Select(a => new EntityGrantSessionDTO
                    {
                        EntityLegacy = new EntityLegacyDTO { EntityIdentifier = a.EntityIdentifier, EntityName = a.EntityName },
                        ProductIdentifier = product,
                        RoleIdentifier = user.RoleIdentification,
                        RoleName = role?.RoleName,
                        UserEntityWem = a
                    }).ToArray()
                }
            });
        }

        /// <summary>
        /// The options of a role, one per permission it grants, each described by the permission's name.
        /// </summary>
        Reply Options(HttpListenerRequest request, string body)
        {
            var json = ParseObject(body);
            SessionUser(json);
            var roleId = json.Value<string>("roleId");
            var role = State.Roles.FirstOrDefault(r => r.RoleIdentification.ToString(CultureInfo.InvariantCulture) == roleId)
                ?? throw new Refusal(404, "Unknown role " + roleId);
            return Json(new OptionsResponse
            {
                OptionList = role.Permissions.Select((p, i) => new OptionDTO
                {
                    Identifier = (int)p + 1,
                    Description = p.ToString(),
                    Title = p.ToString(),
                    OrderOption = i + 1,
                    ControlList = new object[0],
                    CustomControlList = new object[0],
                    OptionList = new OptionDTO[0]
                }).ToArray()
            });
        }
        #endregion

        #region Facade
        /// <summary>
        /// Rating operations: AddRating stores the user's rating, GetRatingExists reads the latest one.
        /// </summary>
        Reply UserExecute(HttpListenerRequest request, string body)
        {
            var json = ParseObject(Decrypt(Get<string>(ParseObject(body), "value"), Settings.FacadeKey, Settings.FacadeIV));
            var operation = (UserOperation)Get<int>(json, "Operation");
            var userId = Get<JObject>(json, "User").Value<int>("Identification").ToString(CultureInfo.InvariantCulture);
            if (operation == UserOperation.AddRating)
            {
                var rating = Get<JObject>(json, "Rating");
                var rate = rating.Value<int>("Rate");
                if (rate < 1 || rate > 5)
                {
                    throw new Refusal(400, "Rate must be 1 to 5");
                }
                State.Ratings.Add(new RatingExistsDTO
                {
                    RatingIdentifier = State.Ratings.Count + 1,
                    UserApplicationIdentifier = userId,
                    Rate = rate,
                    Comments = rating.Value<string>("Comments") ?? string.Empty,
                    DateRate = DateTime.UtcNow,
                    VersionName = rating.Value<string>("VersionName") ?? json.Value<string>("Version")
                });
            }
            else if (operation != UserOperation.GetRatingExists)
            {
                throw new Refusal(400, "Unknown operation " + (int)operation);
            }
            var payload = Json(new GetFacadeRatingExistResponse
            {
                InternalSuccess = true,
                ErrorList = new object[0],
                RatingExists = State.Ratings.LastOrDefault(r => r.UserApplicationIdentifier == userId)
            }).Body;
            return Json(new JObject { ["UserExecuteResult"] = Encrypt(payload, Settings.FacadeKey, Settings.FacadeIV) });
        }
        #endregion

        #region Web
        /// <summary>
        /// OAuth-style client-credentials token for the map.
        /// </summary>
        Reply MapToken(HttpListenerRequest request, string body)
        {
            var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : string.Empty);
            form.TryGetValue("client_id", out var id);
            form.TryGetValue("client_secret", out var secret);
            form.TryGetValue("grant_type", out var grant);
            if (grant != "client_credentials")
            {
                return Json(new { error = "unsupported_grant_type" }, 400);
            }
            if (id != Settings.ClientIdentifier.ToString(CultureInfo.InvariantCulture) || secret != Settings.ClientSecret)
            {
                return Json(new { error = "invalid_client" }, 401);
            }
            return Json(new GetTokenResponse { Token = Guid.NewGuid().ToString("N"), ExpiresIn = 3600, TokenType = "Bearer" });
        }

        /// <summary>
        /// The FAQ page of the application; a request naming another application (header) finds none.
        /// </summary>
        Reply Faq(HttpListenerRequest request, string body)
        {
            var application = request.Headers["application_identifier"];
            if (application != null && application != Settings.ApplicationIdentifier)
            {
                return Text("text/html", "<!DOCTYPE html><html><body><p>No hay preguntas frecuentes para esta aplicación.</p></body></html>", 404);
            }
            var version = request.Headers["version_name"];
            var page = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Preguntas frecuentes</title></head><body>");
            page.Append($"<h1>Preguntas frecuentes - {Settings.ApplicationIdentifier}</h1>");
            if (version != null)
            {
                page.Append($"<p>Versión {WebUtility.HtmlEncode(version)}</p>");
            }
            page.Append("<h2>¿Cómo bloqueo una tarjeta?</h2><p>Abra la tarjeta y apague el interruptor; elija el motivo.</p>");
            page.Append("<h2>¿Cómo asigno saldo?</h2><p>Abra la tarjeta activa, pulse Asignar saldo y escriba el monto.</p>");
            page.Append("</body></html>");
            return Text("text/html", page.ToString());
        }

        Reply Connectivity(HttpListenerRequest request, string body)
        {
            return Text("text/plain", "OK");
        }

        /// <summary>
        /// A straight driving route between origin and destination, in the Google Directions shape.
        /// </summary>
        Reply Directions(HttpListenerRequest request, string body)
        {
            var origin = ParsePoint(request.QueryString["origin"]);
            var destination = ParsePoint(request.QueryString["destination"]);
            if (origin == null || destination == null)
            {
                return Json(new { status = "INVALID_REQUEST", routes = new object[0] }, 400);
            }
            // The distance is the straight line between the two points, not a road route as the
            // real Directions service computes.
            var meters = (int)Math.Round(DistanceKm(origin[0], origin[1], destination[0], destination[1]) * 1000);
            // The time assumes a fixed 30 km/h, or 30 / 3.6 ≈ 8.33 m/s, with no traffic. For
            // example, 1000 m gives 120 s and "2 min", and anything under 60 s still shows "1
            // min".
            var seconds = (int)Math.Round(meters / (30 / 3.6));
            var leg = new JObject
            {
                ["distance"] = new JObject { ["value"] = meters, ["text"] = (meters / 1000.0).ToDistanceString() },
                ["duration"] = new JObject { ["value"] = seconds, ["text"] = $"{Math.Max(1, seconds / 60)} min" },
                ["start_location"] = new JObject { ["lat"] = origin[0], ["lng"] = origin[1] },
                ["end_location"] = new JObject { ["lat"] = destination[0], ["lng"] = destination[1] }
            };
            // There is one leg with no steps, and the overview polyline runs only from origin to
            // destination, unlike a real route, which follows the roads.
            var route = new JObject
            {
                ["legs"] = new JArray(leg),
                ["overview_polyline"] = new JObject { ["points"] = EncodePolyline(origin, destination) }
            };
            return Json(new JObject { ["status"] = "OK", ["routes"] = new JArray(route) });
        }

        /// <summary>
        /// "lat,lng" as the app writes it.
        /// </summary>
        static double[] ParsePoint(string text)
        {
            // Only "lat,lng" coordinates are understood, while the real service also takes
            // addresses and place names; anything else gives INVALID_REQUEST.
            var parts = text?.Split(',');
            if (parts?.Length == 2
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
            {
                return new[] { lat, lng };
            }
            return null;
        }

        /// <summary>
        /// Google's encoded polyline of the given [lat, lng] points.
        /// </summary>
        static string EncodePolyline(params double[][] points)
        {
            var text = new StringBuilder();
            long lastLat = 0, lastLng = 0;
            foreach (var point in points)
            {
                long lat = (long)Math.Round(point[0] * 1e5), lng = (long)Math.Round(point[1] * 1e5);
                foreach (var delta in new[] { lat - lastLat, lng - lastLng })
                {
                    var value = delta < 0 ? ~(delta << 1) : delta << 1;
                    while (value >= 0x20)
                    {
                        text.Append((char)((0x20 | (value & 0x1f)) + 63));
                        value >>= 5;
                    }
                    text.Append((char)(value + 63));
                }
                lastLat = lat;
                lastLng = lng;
            }
            return text.ToString();
        }

        /// <summary>
        /// The store page of the app, holding the current version where the app's pattern looks for it.
        /// </summary>
        Reply Store(HttpListenerRequest request, string body)
        {
            var package = WebUtility.HtmlEncode(request.QueryString["id"] ?? string.Empty);
            return Text("text/html", "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + package + "</title></head><body>"
                + "<div class=\"info\"><div class=\"label\">Current Version</div><span class=\"value\"><div class=\"v\"><span class=\"v\">"
                + WebUtility.HtmlEncode(State.StoreVersion) + "</span></div></span></div></body></html>");
        }
        #endregion
    }
}

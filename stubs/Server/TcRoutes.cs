// Stand-in for the TC card services: encrypted JSON string in, {"Token": encrypted payload} out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Response;

namespace OBRIVIK.MOB.PRO.Stubs
{
    public partial class Server
    {
        const int REASON_LOCK = 1;
        const int REASON_UNLOCK = 4;
        const int NON_ACCUMULATIVE = 2;

        /// <summary>
        /// Wraps a TC method: decrypts the quoted body with the service key and encrypts the payload (or the refusal) into "Token".
        /// </summary>
        Func<HttpListenerRequest, string, Reply> Tc(Func<JObject, object> method)
        {
            return (request, body) =>
            {
                object payload;
                var status = 200;
                try
                {
                    var cipher = JToken.Parse(body) is JValue value && value.Type == JTokenType.String ? (string)value : throw new Refusal(400, "An encrypted string was expected");
                    payload = method(ParseObject(Decrypt(cipher, Settings.ServiceKey, Settings.ServiceIV)));
                }
                catch (Refusal refusal)
                {
                    status = refusal.Status;
                    payload = new OnlySuccessResponse { InternalSuccess = false, ErrorList = new object[] { refusal.Message } };
                }
                var token = Encrypt(Json(payload).Body, Settings.ServiceKey, Settings.ServiceIV);
                return Json(new JObject { ["Token"] = token }, status);
            };
        }

        /// <summary>
        /// Current balances of the requested accounts that the session's user holds.
        /// </summary>
        object GetCorporateLevelList(JObject json)
        {
            var user = SessionUser(json);
            var requested = Get<List<UserEntityWemAuxDTO>>(json, "List").Select(a => a.CorporateLevelIdentifier);
            return new GetCorporateLevelListResponse
            {
                UserEntityList = State.Accounts.Where(a => requested.Contains(a.CorporateLevelIdentifier) && user.Accounts.Contains(a.CorporateLevelIdentifier)).ToList(),
                InternalSuccess = true,
                ErrorList = new List<object>()
            };
        }

        object GetCostCenterList(JObject json)
        {
            var filter = Get<CenterCostFilterDTO>(json, "Item");
            var list = State.CostCenters
                .Where(c => c.ManagerIdentification == filter.ManagerIdentifier && c.PrimeCompanyIdentification == filter.PrimeCompanyIdentifier)
                .Select(c => new CostCenterDTO { Identifier = c.Identifier, Name = c.Name })
                .ToList();
            return new GetCostCenterListResponse { CostCenterList = list, Paging = new PagingDTO(0, 0, list.Count, true), Success = true };
        }

        /// <summary>
        /// Cards of the account that match the filter, one page of them, with the total count.
        /// </summary>
        object GetCardList(JObject json)
        {
            var filter = Get<CardFilterDTO>(json, "Item");
            var paging = json["Paging"]?.ToObject<PagingDTO>() ?? new PagingDTO(0, 0, 0, true);
            var cards = State.Cards.Where(c =>
                (filter.CorporateLevelIdentifier == 0 || c.CorporateLevelIdentifier == filter.CorporateLevelIdentifier)
                && (filter.IdentifierNumber == null || c.IdentifierNumber == filter.IdentifierNumber)
                && (string.IsNullOrEmpty(filter.CardNumber) || c.CardNumber.Contains(filter.CardNumber))
                && (string.IsNullOrEmpty(filter.VehicleTag) || (c.VehicleTag ?? string.Empty).IndexOf(filter.VehicleTag, StringComparison.OrdinalIgnoreCase) >= 0)
                && (filter.CostCenterIdentifier == 0 || c.CostCenterIdentifier == filter.CostCenterIdentifier)).ToList();
            var page = paging.All || paging.PageRecords <= 0 ? cards : cards.Skip(paging.PageNumber * paging.PageRecords).Take(paging.PageRecords).ToList();
            return new GetCardListResponse
            {
                CardList = page,
                Paging = new PagingDTO(paging.PageNumber, paging.PageRecords, cards.Count, paging.All),
                Success = true
            };
        }

        object GetBlockingReasonList(JObject json)
        {
            var filter = Get<JObject>(json, "Item");
            var reasonClass = filter.Value<string>("ReasonClass");
            var enabledOnly = filter.Value<bool?>("IsReasonEnabled") ?? false;
            var type = Get<int>(filter, "Reasontype");
            return new GetBlockingReasonListResponse
            {
                BlockingReasonList = State.Reasons
                    .Where(r => r.ReasonType == type && (reasonClass == null || r.ReasonClass == reasonClass) && (!enabledOnly || r.IsReasonEnabled))
                    .Select(r => new BlockingReasonDTO { Identifier = r.Identifier, ReasonType = r.ReasonType, Description = r.Description })
                    .ToList(),
                InternalSuccess = true,
                ErrorList = new List<object>()
            };
        }

        CardDTO FindCard(string number)
        {
            return State.Cards.FirstOrDefault(c => c.CardNumber == number) ?? throw new Refusal(404, "Unknown card " + number);
        }

        /// <summary>
        /// Locks (reason type 1) or unlocks (type 4) a card that is not cancelled.
        /// </summary>
        object LockCard(JObject json)
        {
            var request = Get<LockCardDTO>(json, "Card");
            var card = FindCard(request.CardNumber);
            if (card.StatusIdentifier == (int)CardStatus.Cancelled)
            {
                throw new Refusal(409, "The card is cancelled");
            }
            var reason = State.Reasons.FirstOrDefault(r => r.Identifier == request.CardStatusReasonIdentifier)
                ?? throw new Refusal(400, "Unknown reason " + request.CardStatusReasonIdentifier);
            if (reason.ReasonType != REASON_LOCK && reason.ReasonType != REASON_UNLOCK)
            {
                throw new Refusal(400, "Reason " + reason.Identifier + " neither locks nor unlocks");
            }
            card.StatusIdentifier = (int)(reason.ReasonType == REASON_LOCK ? CardStatus.Blocked : CardStatus.Ok);
            card.CardStatusReasonIdentifier = reason.Identifier;
            card.CardStatusReasonTypeIdentifier = reason.ReasonType;
            return new OnlySuccessResponse { InternalSuccess = true, ErrorList = new List<object>() };
        }

        /// <summary>
        /// Moves money from the account to active cards: an accumulative card gets the amount added,
        /// a non-accumulative one gets it as its new balance and only the difference moves.
        /// </summary>
        object AssignBalance(JObject json)
        {
            var requisition = Get<CardRequsitionDTO>(json, "CardRequsitionDTO");
            var account = State.Accounts.FirstOrDefault(a => a.CorporateLevelIdentifier == requisition.CorporateLevelIdentifier)
                ?? throw new Refusal(404, "Unknown account " + requisition.CorporateLevelIdentifier);
            var changes = new List<(CardDTO Card, double Balance, double Delta)>();
            foreach (var item in Get<List<CardDispersionDTO>>(json, "CardDTOList"))
            {
                var card = FindCard(item.CardNumber);
                if (card.CorporateLevelIdentifier != account.CorporateLevelIdentifier)
                {
                    throw new Refusal(409, "The card " + card.CardNumber + " is not of this account");
                }
                if (card.StatusIdentifier != (int)CardStatus.Ok)
                {
                    throw new Refusal(409, "The card " + card.CardNumber + " is not active");
                }
                var amount = item.NewExpensesBudgetAmount;
                if (amount < 1)
                {
                    throw new Refusal(400, "The amount must be at least 1");
                }
                var balance = card.DistributionValueTypeIdentifier == NON_ACCUMULATIVE ? amount : card.AvailableBalance + amount;
                changes.Add((card, balance, balance - card.AvailableBalance));
            }
            if (changes.Sum(c => c.Delta) > account.CorporateLevelAvailableBalance)
            {
                throw new Refusal(409, "The account holds only " + account.CorporateLevelAvailableBalance.ToString("0.00", CultureInfo.InvariantCulture));
            }
            foreach (var change in changes)
            {
                change.Card.AvailableBalance = Math.Round(change.Balance, 2);
                account.CorporateLevelAvailableBalance = Math.Round(account.CorporateLevelAvailableBalance - change.Delta, 2);
            }
            return new OnlySuccessResponse { InternalSuccess = true, ErrorList = new List<object>() };
        }

        /// <summary>
        /// The card's transactions inside the requested time window (UTC).
        /// </summary>
        object GetTransactionFilteredList(JObject json)
        {
            SessionUser(json);
            var header = Get<JObject>(json, "TransactionHeader");
            var number = Get<string>(header, "CardNumber");
            var start = ParseTime(Get<string>(header, "TransactionTimeStart"));
            var end = ParseTime(Get<string>(header, "TransactionTimeEnd"));
            var list = State.Transactions
                .Where(t => t.CardNumber == number && t.TransactionTime >= start && t.TransactionTime <= end)
                .Select(t => new TransactionDTO
                {
                    AuthorizationRequestIdentifier = t.AuthorizationRequestIdentifier,
                    CardNumber = t.CardNumber,
                    TransactionAmount = t.TransactionAmount,
                    TransactionTime = t.TransactionTime,
                    PersonOrVehicleIdentifier = t.PersonOrVehicleIdentifier,
                    IsBillable = t.IsBillable
                }).ToList();
            return new GetTransactionListResponse { TransactionList = list, Paging = new PagingDTO(0, 0, list.Count, true), InternalSuccess = true };
        }

        static DateTime ParseTime(string text)
        {
            if (!DateTime.TryParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var time))
            {
                throw new Refusal(400, "Bad time " + text);
            }
            return time;
        }

        /// <summary>
        /// Stations inside the requested box, nearest to its centre first (distance in km).
        /// </summary>
        object GetStationList(JObject json)
        {
            var box = Get<LocationRegionDTO>(json, "StationRequest");
            var paging = json["Paging"]?.ToObject<PagingDTO>() ?? new PagingDTO(0, 50, 0, false);
            var stations = State.Stations
                .Where(s => s.Latitude <= box.NWBoundLatitude && s.Latitude >= box.SEBoundLatitude && s.Longitude >= box.NWBoundLongitude && s.Longitude <= box.SEBoundLongitude)
                .Select(s => new StationDTO
                {
                    Name = s.Name,
                    Address = s.Address,
                    CP = s.CP,
                    State = s.State,
                    City = s.City,
                    Colony = s.Colony,
                    Latitude = s.Latitude,
                    Longitude = s.Longitude,
                    Distance = Math.Round(DistanceKm(box.CenterLatitude, box.CenterLongitude, s.Latitude, s.Longitude), 3)
                })
                .OrderBy(s => s.Distance)
                .ToList();
            var page = paging.All || paging.PageRecords <= 0 ? stations : stations.Skip(paging.PageNumber * paging.PageRecords).Take(paging.PageRecords).ToList();
            return new GetStationFilteredListResponse
            {
                StationList = page,
                Paging = new PagingDTO(paging.PageNumber, paging.PageRecords, stations.Count, paging.All),
                InternalSuccess = true
            };
        }

        /// <summary>
        /// Great-circle distance in km.
        /// </summary>
        static double DistanceKm(double lat1, double lng1, double lat2, double lng2)
        {
            const double rad = Math.PI / 180;
            var a = Math.Pow(Math.Sin((lat2 - lat1) * rad / 2), 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin((lng2 - lng1) * rad / 2), 2);
            return 2 * 6371 * Math.Asin(Math.Sqrt(a));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Helpers
{
    /// <summary>
    /// JSON, formatting and reflection helpers shared by services, models and view models.
    /// </summary>
    public static class Extensions
    {
        private const string CURRENCY_SYMBOL = "$";
        private const string CURRENCY = "MXN";
        private const int CARD_NUMBER_BLOCK = 4;

        #region Json
        public static string ToJson<T>(this T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T ToObject<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Accepts the enum itself, its number or its name (values may come back through JSON).
        /// </summary>
        public static T ToEnum<T>(this object value)
        {
            if (value is string name)
            {
                return (T)Enum.Parse(typeof(T), name, true);
            }
            return (T)Enum.ToObject(typeof(T), Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
        #endregion

        #region Formatting
        /// <summary>
        /// Money as "$1,234.56 MXN"; negative amounts get a leading minus.
        /// </summary>
        public static string ToAmountString(this double amount)
        {
            return (amount < 0 ? "-" : string.Empty) + CURRENCY_SYMBOL
                + Math.Abs(amount).ToString("#,##0.00", CultureInfo.InvariantCulture) + " " + CURRENCY;
        }

        /// <summary>
        /// Card number in blocks of four digits.
        /// </summary>
        public static string ToFormattedString(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                return string.Empty;
            }
            var digits = number.Replace(" ", string.Empty);
            var blocks = Enumerable.Range(0, (digits.Length + CARD_NUMBER_BLOCK - 1) / CARD_NUMBER_BLOCK)
                .Select(i => digits.Substring(i * CARD_NUMBER_BLOCK, Math.Min(CARD_NUMBER_BLOCK, digits.Length - i * CARD_NUMBER_BLOCK)));
            return string.Join(" ", blocks);
        }

        /// <summary>
        /// Upper-case initials of the first two words.
        /// </summary>
        public static string GetAcronym(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }
            var words = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Concat(words.Take(2).Select(w => w[0])).ToUpper();
        }

        /// <summary>
        /// Distance in kilometres, shown in metres below one kilometre.
        /// </summary>
        public static string ToDistanceString(this double distance)
        {
            return distance < 1
                ? string.Format(CultureInfo.InvariantCulture, "{0:0} m", distance * 1000)
                : string.Format(CultureInfo.InvariantCulture, "{0:0.0} km", distance);
        }

        public static string ToCapitalize(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return text.Substring(0, 1).ToUpper() + text.Substring(1).ToLower();
        }
        #endregion

        /// <summary>
        /// True when there is no current filter yet or any criterion differs; a missing new filter
        /// counts as an empty one.
        /// </summary>
        public static bool HasChanged(this CardFilter current, CardFilter other)
        {
            if (current == null)
            {
                return true;
            }
            other = other ?? new CardFilter();
            return (current.CardOrTagNumber ?? string.Empty) != (other.CardOrTagNumber ?? string.Empty)
                || (current.Identifier ?? string.Empty) != (other.Identifier ?? string.Empty)
                || (current.Plate ?? string.Empty) != (other.Plate ?? string.Empty)
                || (current.Status ?? string.Empty) != (other.Status ?? string.Empty)
                || current.CostCenter?.Identifier != other.CostCenter?.Identifier;
        }

        #region Reflection
        /// <summary>
        /// Shallow copy; null gives null.
        /// </summary>
        public static Dictionary<string, object> Clone(this Dictionary<string, object> dictionary)
        {
            return dictionary == null ? null : new Dictionary<string, object>(dictionary);
        }

        public static void SetPropValue(this object obj, string propertyName, object value)
        {
            obj.GetType().GetProperty(propertyName).SetValue(obj, value);
        }

        public static T GetPropValue<T>(this object obj, string propertyName)
        {
            return (T)obj.GetType().GetProperty(propertyName).GetValue(obj);
        }
        #endregion
    }
}

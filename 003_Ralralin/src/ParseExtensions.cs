using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Ralralin
{
    /// <summary>
    /// Reading values from text (XML attributes, settings) and writing enum values as text.
    /// </summary>
    public static class ParseExtensions
    {
        /// <summary>
        /// Reads <paramref name="text"/> as a <typeparamref name="T"/> in the invariant culture. A missing
        /// text gives the default value; a text that is not a <typeparamref name="T"/> throws a FormatException.
        /// </summary>
        public static T BParse2<T>(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return default(T);
            if (typeof(T).IsEnum)
                return text.BArrayToType<T>();
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text.Trim());
            }
            catch (Exception e) when (!(e is FormatException))
            {
                throw new FormatException($"'{text}' is not a {typeof(T).Name}", e);
            }
        }

        /// <summary>
        /// Reads <paramref name="text"/> as a member of the enum <typeparamref name="T"/>, by name (any case) or
        /// number; a text that names no member throws a FormatException.
        /// </summary>
        public static T BArrayToType<T>(this string text)
        {
            if (!typeof(T).IsEnum)
                return text.BParse2<T>();
            string name = text?.Trim();
            if (!string.IsNullOrEmpty(name))
            {
                foreach (string member in Enum.GetNames(typeof(T)))
                    if (string.Equals(member, name, StringComparison.OrdinalIgnoreCase))
                        return (T)Enum.Parse(typeof(T), member);
                if (long.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out long number)
                    && Enum.IsDefined(typeof(T), Convert.ChangeType(number, Enum.GetUnderlyingType(typeof(T)), CultureInfo.InvariantCulture)))
                    return (T)Enum.ToObject(typeof(T), number);
            }
            throw new FormatException($"'{text}' is not a {typeof(T).Name}");
        }

        /// <summary>
        /// The name of an enum value, as <see cref="BArrayToType{T}"/> reads it back.
        /// </summary>
        public static string BStringify<T>(this T value) where T : Enum
        {
            return Enum.GetName(typeof(T), value) ?? Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public static string ToUpperFirstLetter(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
        }

        public static bool IsNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// Sets each public static string property of <paramref name="type"/> that holds key/value pairs
        /// ("Name-Low pass;ItName-Passa basso") to the value given for <paramref name="key"/>.
        /// </summary>
        public static void SetAllPublicProperties(this Type type, string key, string keyValueSeparator, string pairSeparator)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (property.PropertyType != typeof(string) || !property.CanRead || !property.CanWrite)
                    continue;
                string pairs = (string)property.GetValue(null);
                if (pairs == null)
                    continue;
                foreach (string pair in pairs.Split(new[] { pairSeparator }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int at = pair.IndexOf(keyValueSeparator, StringComparison.Ordinal);
                    if (at > 0 && pair.Substring(0, at).Trim() == key)
                    {
                        property.SetValue(null, pair.Substring(at + keyValueSeparator.Length).Trim());
                        break;
                    }
                }
            }
        }
    }
}

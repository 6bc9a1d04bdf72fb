using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Helpers on text: hashes, lengths as the server counts them, name cutting, times and the
/// localized lookups of a key.
/// </summary>
public static class StringConvert
{
    /// <summary>
    /// Lower-case hex MD5 of the UTF-8 bytes; null or empty text gives an empty string.
    /// </summary>
    public static string MD5(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }
    }

    /// <summary>
    /// Lower-case hex SHA1 of the UTF-8 bytes; null or empty text gives an empty string.
    /// </summary>
    public static string SHA1(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        using (var sha1 = System.Security.Cryptography.SHA1.Create())
        {
            return ToHex(sha1.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }
    }

    /// <summary>
    /// The length in UTF-8 bytes ("abc" 3, "é" 2); null gives 0.
    /// </summary>
    public static int GetUTF8Length(this string text)
    {
        if (text == null)
        {
            return 0;
        }
        return Encoding.UTF8.GetByteCount(text);
    }

    public static bool equals(string a, string b)
    {
        return string.Equals(a, b, StringComparison.Ordinal);
    }

    /// <summary>
    /// Keeps the share of the name that fits (percent of its characters, at least one) and adds
    /// "...": "Billy the Kid" at 0.5 gives "Billy ...". A share of 1 or more keeps the name.
    /// </summary>
    public static string CutUserName(string name, float percent)
    {
        if (string.IsNullOrEmpty(name) || percent >= 1f)
        {
            return name;
        }
        int count = Math.Max(1, (int)(name.Length * percent));
        if (count >= name.Length)
        {
            return name;
        }
        return name.Substring(0, count) + "...";
    }

    /// <summary>
    /// The local date and time of a Unix time in seconds (a number or numeric text).
    /// </summary>
    public static DateTime GetDateTime(this object unixSeconds)
    {
        long seconds = ObjectConvert.toLong(unixSeconds, 0);
        return NTPManger.UnixDateTime.AddSeconds(seconds).ToLocalTime();
    }

    public static string capitalizeFirstLetter(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return char.ToUpperInvariant(text[0]) + text.Substring(1);
    }

    public static string LocalizedStringForKey(this string key)
    {
        return Common.LocalizedStringForKey(key);
    }

    public static string LocalizedString(this string key)
    {
        return Common.LocalizedStringForKey(key);
    }

    /// <summary>
    /// The localized text of the key used as a format: "Speed X{0}" with 2 gives the localized
    /// "Speed X2".
    /// </summary>
    public static string LocalizedFormat(this string key, params object[] args)
    {
        return string.Format(Common.LocalizedStringForKey(key), args);
    }

    private static string ToHex(byte[] data)
    {
        var sb = new StringBuilder(data.Length * 2);
        for (int i = 0; i < data.Length; i++)
        {
            sb.Append(data[i].ToString("x2"));
        }
        return sb.ToString();
    }
}

using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Writes a span of seconds for countdowns and "ago" labels with the localized unit words.
/// A formatter shows at most unitCount units, starting at the largest one the span reaches
/// (never above maxUnit): with 2 units 3725 seconds read "1h 2m" and 90061 "1d 1h". Formatters
/// are pooled: Dispose hands one back, Clear empties the pool.
/// </summary>
public sealed class DateTimeFormatter
{
    private const long SecondsPerMinute = 60;
    private const long SecondsPerHour = 3600;
    private const long SecondsPerDay = 86400;
    private const long SecondsPerWeek = 604800;

    private static readonly long[] UnitSeconds = { SecondsPerWeek, SecondsPerDay, SecondsPerHour, SecondsPerMinute, 1 };

    private static readonly Stack<DateTimeFormatter> _pool = new Stack<DateTimeFormatter>();

    private static string[] _shortWords;
    private static bool _wordsLoaded;
    private static string _week, _weeks, _day, _days;

    public static readonly DateTimeFormatter Default = new DateTimeFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);

    private DateTimeFormatMaxUnit _maxUnit;
    private DateTimeFormatType _type;
    private int _unitCount;

    /// <summary>
    /// When set, the written span is put into this format at {0}, e.g. "{0} AGO".
    /// </summary>
    public string FormatString { get; set; }

    private DateTimeFormatter(DateTimeFormatMaxUnit maxUnit, DateTimeFormatType type, int unitCount)
    {
        Set(maxUnit, type, unitCount);
    }

    public static DateTimeFormatter CreateFormatter(DateTimeFormatMaxUnit maxUnit = DateTimeFormatMaxUnit.Auto, DateTimeFormatType type = DateTimeFormatType.Normal, int unitCount = 2)
    {
        if (_pool.Count > 0)
        {
            DateTimeFormatter formatter = _pool.Pop();
            formatter.Set(maxUnit, type, unitCount);
            return formatter;
        }
        return new DateTimeFormatter(maxUnit, type, unitCount);
    }

    /// <summary>
    /// Hands the formatter back to the pool; the caller must not use it afterwards. Default is
    /// never pooled.
    /// </summary>
    public void Dispose()
    {
        if (ReferenceEquals(this, Default))
        {
            return;
        }
        FormatString = null;
        _pool.Push(this);
    }

    public static void Clear()
    {
        _pool.Clear();
    }

    /// <summary>
    /// Reloads the unit words from the current language's texts.
    /// </summary>
    public static void ChangeLanguage()
    {
        _wordsLoaded = false;
    }

    /// <summary>
    /// Writes the span; fractions of a second are dropped and a negative span counts as 0.
    /// Colon writes every unit from maxUnit down, zero-padded, with hours not rolled into days
    /// (90061 seconds from Hour with 3 units read "25:01:01").
    /// </summary>
    public string GetFormatString(double seconds)
    {
        long total = seconds > 0 ? (long)Math.Floor(seconds) : 0;
        string text = _type == DateTimeFormatType.Colon ? FormatColon(total) : FormatUnits(total);
        if (!string.IsNullOrEmpty(FormatString))
        {
            return string.Format(FormatString, text);
        }
        return text;
    }

    private void Set(DateTimeFormatMaxUnit maxUnit, DateTimeFormatType type, int unitCount)
    {
        _maxUnit = maxUnit;
        _type = type;
        _unitCount = unitCount > 0 ? unitCount : 1;
        FormatString = null;
    }

    private int MaxUnitIndex()
    {
        switch (_maxUnit)
        {
            case DateTimeFormatMaxUnit.Week: return 0;
            case DateTimeFormatMaxUnit.Hour: return 2;
            default: return 1;
        }
    }

    private string FormatUnits(long total)
    {
        int first = MaxUnitIndex();
        // Starts at the largest unit the span reaches; a span below a minute starts at seconds.
        while (first < UnitSeconds.Length - 1 && total < UnitSeconds[first])
        {
            first++;
        }
        int last = Math.Min(UnitSeconds.Length - 1, first + _unitCount - 1);

        var sb = new StringBuilder();
        long rest = total;
        for (int i = first; i <= last; i++)
        {
            long value = rest / UnitSeconds[i];
            rest -= value * UnitSeconds[i];
            if (sb.Length > 0)
            {
                sb.Append(' ');
            }
            sb.Append(value);
            if (_type == DateTimeFormatType.Space)
            {
                sb.Append(' ').Append(LongWord(i, value));
            }
            else
            {
                sb.Append(ShortWord(i));
            }
        }
        return sb.ToString();
    }

    private string FormatColon(long total)
    {
        int first = MaxUnitIndex();
        int last = Math.Min(UnitSeconds.Length - 1, first + _unitCount - 1);
        var sb = new StringBuilder();
        long rest = total;
        for (int i = first; i <= last; i++)
        {
            long value = rest / UnitSeconds[i];
            rest -= value * UnitSeconds[i];
            if (sb.Length > 0)
            {
                sb.Append(':');
            }
            sb.Append(value.ToString("00"));
        }
        return sb.ToString();
    }

    private static string ShortWord(int unit)
    {
        LoadWords();
        return _shortWords[unit];
    }

    /// <summary>
    /// Weeks and days have their own singular and plural words; smaller units use the short
    /// letters.
    /// </summary>
    private static string LongWord(int unit, long value)
    {
        LoadWords();
        if (unit == 0)
        {
            return value == 1 ? _week : _weeks;
        }
        if (unit == 1)
        {
            return value == 1 ? _day : _days;
        }
        return _shortWords[unit];
    }

    /// <summary>
    /// The words come from LocalizableDataHandler once its texts are loaded; until then the
    /// English letters stand in and the words are looked up again on the next use.
    /// </summary>
    private static void LoadWords()
    {
        if (_wordsLoaded)
        {
            return;
        }
        LocalizableDataHandler localizable = ConfigHandler<LocalizableDataHandler>.Instance;
        _wordsLoaded = !string.IsNullOrEmpty(localizable.TimeUnitS);
        _shortWords = new string[]
        {
            Word(localizable.TimeUnitW, "w"),
            Word(localizable.TimeUnitD, "d"),
            Word(localizable.TimeUnitH, "h"),
            Word(localizable.TimeUnitM, "m"),
            Word(localizable.TimeUnitS, "s"),
        };
        _week = Word(localizable.TimeUnitWeek, "week");
        _weeks = Word(localizable.TimeUnitWeeks, "weeks");
        _day = Word(localizable.TimeUnitDay, "day");
        _days = Word(localizable.TimeUnitDays, "days");
    }

    private static string Word(string localized, string fallback)
    {
        return string.IsNullOrEmpty(localized) ? fallback : localized;
    }
}

/*
 * Represents a calendar day as one integer in yyyyMMdd form, so 15 March 2024 is held as 20240315.
 * Calculations decode that integer to a DateTime through DateFromValue, work with DateTime
 * methods, and encode the result again through DateToValue, mostly by way of the implicit
 * conversions between Date, DateTime and int. Time of day is dropped at every encode. Zero and
 * integers that do not form a valid date decode to DateTime.MinValue, which encodes back as 10101.
 */
using System;
using System.Globalization;
using SYTAREX;

public struct Date
{
    /// <summary>
    /// The yyyyMMdd integer, and the only state of the struct.
    /// </summary>
    int _value;
    /// <summary>
    /// Stores the integer as given, with no check; a value such as 20241345 is kept and only turns
    /// into DateTime.MinValue when decoded.
    /// </summary>
    public Date(int value)
    {
        _value = value;
    }
    public Date(DateTime value)
    {
        _value = DateToValue(value);
    }
    /// <summary>
    /// Building the DateTime first makes an invalid day such as 31 April throw here instead of
    /// being stored.
    /// </summary>
    public Date(int Year, int Month, int Day)
    {
        _value = DateToValue(new DateTime(Year, Month, Day));
    }
    public Date(Date value)
    {
        _value = value._value;
    }
    /// <summary>
    /// A null input stores 0, which DateFromValue reads back as DateTime.MinValue.
    /// </summary>
    public Date(DateTime? value)
    {
        if (!value.HasValue)
            _value = 0;
        else _value = DateToValue(value.Value);

    }
    public static Date Today
    {
        get
        {
            // DateTime.Now passes through the implicit conversion, so the time of day is lost and
            // only the current calendar day remains.
            return DateTime.Now;
        }
    }
    public DateTime DateTime
    {
        get
        {
            return DateFromValue(_value);
        }
        // Assigning a DateTime keeps only its year, month and day.
        set { _value = DateToValue(value); }
    }
    public int Day
    {
        get
        {
            return DateTime.Day;
        }
    }
    public int DayOfYear
    {
        get
        {
            return DateTime.DayOfYear;
        }
    }
    public DayOfWeek DayOfWeek
    {
        get
        {
            return DateTime.DayOfWeek;
        }
    }
    public int Month
    {
        get
        {
            return DateTime.Month;
        }
    }

    public int Year
    {
        get
        {
            return DateTime.Year;
        }
    }

   

    /// <summary>
    /// Nel calendario attuale va alla settimana corrente e ritorna il primo giorno della settimana
    /// </summary>
    /// <param name="week"></param>
    /// <returns></returns>
    public Date FirstDayOfWeek(Date week)
    {
        // The instance is ignored. The walk goes back from the argument until it reaches a Monday,
        // so Wednesday 13 March 2024 gives Monday 11 March, and a Monday is returned unchanged.
        DateTime d = week;
        for (; ; )
        {
            if (d.DayOfWeek == System.DayOfWeek.Monday)
                break;
            d = d.AddDays(-1);
        }
        return d;
    }
    public Date FirstDayOfWeek()
    {
        DateTime d = DateFromValue(_value);
        for (; ; )
        {
            if (d.DayOfWeek == System.DayOfWeek.Monday)
                break;
            d = d.AddDays(-1);
        }
        return d;
    }


    /// <summary>
    /// Walks back to the nearest Sunday, so Wednesday 13 March 2024 gives Sunday 10 March.
    /// </summary>
    public Date FirstSunDayOfWeek(Date week)
    {
        DateTime d = week;
        for (; ; )
        {
            if (d.DayOfWeek ==System.DayOfWeek.Sunday)
                break;
            d = d.AddDays(-1);
        }
        return d;
    }
    public Date FirstSunDayOfWeek()
    {
        DateTime d = DateFromValue(_value);
        for (; ; )
        {
            if (d.DayOfWeek == System.DayOfWeek.Sunday)
                break;
            d = d.AddDays(-1);
        }
        return d;
    }

    /// <summary>
    /// Nel calendario attuale va alla settimana corrente e ritorna l'ultimo giorno della settimana
    /// </summary>
    /// <param name="week"></param>
    /// <returns></returns>
    public Date LastDayOfWeek(Date week)
    {
        // Walks forward to the next Sunday, so Wednesday 13 March 2024 gives Sunday 17 March.
        DateTime d = week;
        for (; ; )
        {
            if (d.DayOfWeek == System.DayOfWeek.Sunday)
                break;
            d = d.AddDays(1);
        }
        return d;
    }
    public Date LastDayOfWeek()
    {
        DateTime d = DateFromValue(_value);
        for (; ; )
        {
            if (d.DayOfWeek == System.DayOfWeek.Sunday)
                break;
            d = d.AddDays(1);
        }
        return d;
    }

    public int DiffDays(Date value)
    {
        // The argument minus this date, so the result is positive when the argument is later. Both
        // dates sit at midnight, so Days is exact.
        return ((DateTime)value - DateTime).Days;
    }
    public int DiffWeeks(Date value)
    {
        // Integer division truncates toward zero: 13 days gives 1 and -13 gives -1.
        return ((DateTime)value - DateTime).Days / 7;
    }
    public int DiffMonths(Date value)
    {
        // Months are counted as 30-day blocks, so 31 January to 1 March 2024, which is 30 days,
        // gives 1.
        return ((DateTime)value - DateTime).Days / 30;
    }
    public TimeSpan Diff(Date value)
    {
        TimeSpan t = (DateTime)value - DateTime;
        return t;
    }

    // Returns nome mese
    public static string MonthString(int Month)
    {
        // Names are fixed English strings whatever the culture; any number outside 1 to 12 gives
        // an empty string.
        switch (Month)
        {
            case 1: return "January";
            case 2: return "February";
            case 3: return "March";
            case 4: return "April";
            case 5: return "May";
            case 6: return "June";
            case 7: return "July";
            case 8: return "August";
            case 9: return "September";
            case 10: return "October";
            case 11: return "November";
            case 12: return "December";
            default: return "";
        }
    }

    /// <summary>
    /// Return the week of year
    /// </summary>
    public int WeekOfYear
    {
        get
        {
            // Week numbering comes from the WeekOfYear extension method called on the decoded
            // DateTime.
            return DateFromValue(_value).WeekOfYear();
        }
    }

    /// <summary>
    /// Controlla se due date sono uguali
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
        // ValueType equality compares the single stored integer, so it agrees with ==. An argument
        // that is not a Date, such as a DateTime, gives false.
        return base.Equals(obj);
    }
    /// <summary>
    /// Ritorna l'hash code della data
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    #region Converters Operators

    #region Implicit
    /// <summary>
    /// Convert DateTime Type to Date Type
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    public static implicit operator Date(DateTime Value)
    {
        return new Date(Value);
    }
    /// <summary>
    /// Convert Date Type to DateTime Type
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    public static implicit operator DateTime(Date Value)
    {
        return Date.DateFromValue(Value);
    }

    public static implicit operator Date(int Value)
    {
        // Decoding and encoding again normalizes the integer: 20240300 becomes 20240301 and
        // 20241345 becomes 10101. The int constructor keeps the raw value instead.
        return (Date)Date.DateFromValue(Value);
    }

    public static implicit operator int(Date Value)
    {
        // The operand is decoded to a DateTime and then encoded, so the result is normalized in
        // the same way as above.
        return DateToValue(Value);
    }

    public static bool operator ==(Date left, Date right)
    {
        // Compares raw integers, so a Date built from 20240300 with the int constructor does not
        // equal Date(2024, 3, 1).
        return (left._value == right._value);
    }

    public static bool operator !=(Date left, Date right)
    {
        return (left._value != right._value);
    }
    public static Date operator ++(Date Value)
    {
        // The step goes through DateTime, so month ends roll over: 20240131 becomes 20240201.
        return Value.AddDays(1);
    }

    public static Date operator --(Date Value)
    {
        return Value.AddDays(-1);
    }
    #endregion


    /// <summary>
    /// Restituce true se la data è vuota (ovvero la data minima di C#)
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            // DateTime.MinValue encodes as 10101, so a date counts as empty exactly when that
            // integer is stored.
            return _value == (int)DateToValue(DateTime.MinValue);
        }
        set { this._value = DateToValue(DateTime.MinValue); }

    }

    #endregion Converters Operators

    #region Private Routines
    /// <summary>
    /// Converte la data in intero e viceversa.
    /// Questo permette di poter lavorare sulle date indifferentemente in int o in DataTime
    /// in modo trasparente all'utente
    /// </summary>
    /// <param name="value"></param>
    private static int DateToValue(DateTime value)
    {
        // Formatting with yyyyMMdd and parsing the string gives the integer, e.g. 15 March 2024
        // becomes 20240315. Leading zeros vanish, so year 1 gives 10101.
        return int.Parse(value.ToString("yyyyMMdd"));
    }

    private static DateTime DateFromValue(int value)
    {
        // Zero is the value that a null nullable DateTime stores.
        if (value == 0)
            return DateTime.MinValue;
        else
            try
            {
                // Padding on the left to eight digits keeps years below 1000 in place;
                // 10101 becomes "00010101", giving year 1, month 1 and day 1.
                string ss = value.ToString("00000000");
                int anno = int.Parse(ss.Substring(0, 4));
                int mese = int.Parse(ss.Substring(4, 2));
                int giorno = int.Parse(ss.Substring(6, 2));
                // A day of 0 is raised to 1, so 20240300 reads as 1 March 2024.
                if (giorno < 1) giorno = 1;
                // A month of 13 or a day of 32 makes the DateTime constructor throw, and the catch
                // turns that into DateTime.MinValue.
                return new DateTime(anno, mese, giorno);
            }
            catch
            {
                return DateTime.MinValue;
            }
    }
    private static DateTime DateFromValue(Date value)
    {
        // Reads the stored integer directly, so this overload does not recurse through the
        // implicit conversions.
        return DateFromValue(value._value);

    }
    #endregion Private Routines

    private static int[] moveByDays = new int[] { 6, 7, 8, 9, 10, 4, 5 };


    #region Functions


    #region String translation
    public string ToString(string Format)
    {
        return DateTime.ToString(Format);
    }

    public string ToString(IFormatProvider Format)
    {
        // Uses the provider's general format, so the midnight time of day appears in the text.
        return DateTime.ToString(Format);
    }

    public override string ToString()
    {
        // Returns the stored integer as text, e.g. "20240315", and not a formatted date.
        return _value.ToString();
    }

    public string ToLongDateString()
    {
        return DateTime.ToLongDateString();
    }

    public string ToShortDateString()
    {
        return DateTime.ToString("yyyy.MM.dd");
    }
    /// <summary>
    /// Converte una data nel formato SQL
    /// </summary>
    /// <returns></returns>
    public string ToSQLString()
    {
        // The invariant culture keeps the slash separators whatever the current culture: 15 March
        // 2024 gives "3/15/2024".
        return DateTime.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
    }
    #endregion


    #region Add Dates
    public Date AddDays(int Days)
    {
        return DateFromValue(_value).AddDays(Days);
    }
    public Date AddWeekDays(int WeekDays)
    {
        int Day = 0;
        int Add = 1;
        if (WeekDays < 0)
        {
            Add = -1;
        }
        // Goes through the implicit int conversion, so the starting value is normalized first.
        Date dt = _value;
        for (; ; )
        {
           if (Day == WeekDays)
                break;
            // The current day is checked before the step, so the starting day counts when it is a
            // weekday. From Wednesday 13 March 2024 with 2, Wednesday and Thursday are counted and
            // Friday 15 March is returned. Zero returns the starting day.
            if (dt.DayOfWeek != DayOfWeek.Saturday && dt.DayOfWeek != DayOfWeek.Sunday)
            {
                Day += Add;
            }
            dt = dt.AddDays(Add);
            
            
        }
        return dt;
    }






    public Date AddMonths(int Months)
    {
        // DateTime.AddMonths clamps the day to the target month, so 20240131 plus one month gives
        // 20240229.
        return DateFromValue(_value).AddMonths(Months);
    }
    public Date AddWeeks(int Weeks)
    {
        // Adds Weeks times 7 days; a negative count moves back.
        return DateFromValue(_value).Add(TimeSpan.FromDays(Weeks * 7));
    }
    public Date AddYears(int Years)
    {
        // 29 February plus one year is clamped to 28 February, so 20240229 gives 20250228.
        return DateFromValue(_value).AddYears(Years);
    }

    #endregion


    #endregion







}

using System;
using System.Globalization;

/// <summary>
/// Date/time conversion between UTC and a time zone's offset (sy_timezone.utc_offset, e.g. "+05:30")
/// </summary>
public class Localization
{
    /// <summary>
    /// Shift a date/time by a time zone's offset
    /// </summary>
    /// <param name="value">date/time text (UTC when toUtc is false)</param>
    /// <param name="timeZone">utc offset, "+hh:mm" / "-hh:mm" (or hours, e.g. "5.5")</param>
    /// <param name="toUtc">false: from UTC to the time zone; true: from the time zone to UTC</param>
    /// <param name="withTime">true: date and time; false: date only</param>
    /// <returns>Returns the date/time text (DateTime.Parse reads it back); value unchanged when it can't be converted</returns>
    public string getDateTime4TimeZone(string value, string timeZone, bool toUtc, bool withTime)
    {
        try
        {
            DateTime dt = DateTime.Parse(value);
            TimeSpan tsOffset = getOffset(timeZone);
            dt = toUtc ? dt - tsOffset : dt + tsOffset;
            return withTime ? dt.ToString() : dt.ToShortDateString();
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Localization.getDateTime4TimeZone: Error: " + ex.Message);
            return value;
        }
    }

    /// <summary>
    /// Parse a utc offset; zero when empty
    /// </summary>
    private TimeSpan getOffset(string timeZone)
    {
        string strZone = (timeZone ?? "").Trim();
        if (strZone == "")
        {
            return TimeSpan.Zero;
        }
        bool blnNegative = strZone.StartsWith("-");
        strZone = strZone.TrimStart('+', '-');
        TimeSpan ts;
        if (strZone.Contains(":"))
        {
            string[] arrParts = strZone.Split(':');
            ts = new TimeSpan(int.Parse(arrParts[0], CultureInfo.InvariantCulture), int.Parse(arrParts[1], CultureInfo.InvariantCulture), 0);
        }
        else
        {
            ts = TimeSpan.FromHours(double.Parse(strZone, CultureInfo.InvariantCulture));
        }
        return blnNegative ? ts.Negate() : ts;
    }
}

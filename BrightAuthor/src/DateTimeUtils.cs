/*
 * Builds date and time text for the current moment from the localized format strings in a
 * LocalizationResources object. Both methods walk the format with one loop: each pass drops the
 * part already consumed, copies literal text up to the next '%', expands the one-letter code after
 * it and steps past those two characters, and a final pass copies any text left after the last
 * code. Day and month names and the AM/PM marks come from the resources, and any exception shows a
 * localized error and returns an empty string.
 */
using System;
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Date and Time Utilities (Mostly just formatting)
    /// </summary>
    public class DateTimeUtils
    {
        /// <summary>
        /// Format codes: %a and %A give the short or long day name, %b and %B the short or long
        /// month name, %d and %m the zero-padded day and month, %e and %n the same without padding,
        /// %y the last two digits of the year and %Y the full year; other letters after '%' add
        /// nothing.
        /// </summary>
        public static string BuildDateLabel(LocalizationResources lr)
        {
            try
            {
            string str = "";
            string format = lr.DateFormat;
            DateTime now = DateTime.Now;

            int ye = now.Year;
            int mo = now.Month;
            int da = now.Day;
            DayOfWeek dw = now.DayOfWeek;
            // Holds how many characters of the current format to drop at the top of the next pass.
            int i = 0;


            do
            {
                // Cuts off what the previous pass consumed, so positions below are relative to the
                // remaining text and i can be reset to 0.
                format = format.Substring(i, format.Length - i);
                i = 0;
                int j = format.IndexOf('%', i);
                // With i at 0, Substring(i, j) is the j characters of literal text before the '%';
                // when the '%' comes first, j is 0 and nothing is copied.
                if (j > 0)
                {
                    //Add on any literal text
                    str = str + format.Substring(i, j);
                }
                // A code is read only when a character follows the '%'.
                if (j >= 0 && format.Length > j + 1)
                {
                    //Parse a sample format
                    string type = format.Substring(j + 1, 1);
                    // Only the single character after '%' is looked at; an unknown letter adds
                    // nothing, but both characters are still skipped.
                    switch (type)
                    {
                        case "a":
                        case "A":
                            //Day of week format
                            switch (dw)
                            {
                                case DayOfWeek.Sunday:
                                    if (type == "a")
                                        str = str + lr.SunShort;
                                    else
                                        str = str + lr.SunLong;
                                    break;
                                case DayOfWeek.Monday:
                                    if (type == "a")
                                        str = str + lr.MonShort;
                                    else
                                        str = str + lr.MonLong;
                                    break;
                                case DayOfWeek.Tuesday:
                                    if (type == "a")
                                        str = str + lr.TueShort;
                                    else
                                        str = str + lr.TueLong;
                                    break;
                                case DayOfWeek.Wednesday:
                                    if (type == "a")
                                        str = str + lr.WedShort;
                                    else
                                        str = str + lr.WedLong;
                                    break;
                                case DayOfWeek.Thursday:
                                    if (type == "a")
                                        str = str + lr.ThuShort;
                                    else
                                        str = str + lr.ThuLong;
                                    break;
                                case DayOfWeek.Friday:
                                    if (type == "a")
                                        str = str + lr.FriShort;
                                    else
                                        str = str + lr.FriLong;
                                    break;
                                case DayOfWeek.Saturday:
                                    if (type == "a")
                                        str = str + lr.SatShort;
                                    else
                                        str = str + lr.SatLong;
                                    break;
                            }
                            break;
                        case "b":
                        case "B":
                            //Month name format
                            switch (mo)
                            {
                                case 1:
                                    if (type == "b")
                                        str = str + lr.JanShort;
                                    else
                                        str = str + lr.JanLong;
                                    break;
                                case 2:
                                    if (type == "b")
                                        str = str + lr.FebShort;
                                    else
                                        str = str + lr.FebLong;
                                    break;
                                case 3:
                                    if (type == "b")
                                        str = str + lr.MarShort;
                                    else
                                        str = str + lr.MarLong;
                                    break;
                                case 4:
                                    if (type == "b")
                                        str = str + lr.AprShort;
                                    else
                                        str = str + lr.AprLong;
                                    break;
                                case 5:
                                    if (type == "b")
                                        str = str + lr.MayShort;
                                    else
                                        str = str + lr.MayLong;
                                    break;
                                case 6:
                                    if (type == "b")
                                        str = str + lr.JunShort;
                                    else
                                        str = str + lr.JunLong;
                                    break;
                                case 7:
                                    if (type == "b")
                                        str = str + lr.JulShort;
                                    else
                                        str = str + lr.JulLong;
                                    break;
                                case 8:
                                    if (type == "b")
                                        str = str + lr.AugShort;
                                    else
                                        str = str + lr.AugLong;
                                    break;
                                case 9:
                                    if (type == "b")
                                        str = str + lr.SepShort;
                                    else
                                        str = str + lr.SepLong;
                                    break;
                                case 10:
                                    if (type == "b")
                                        str = str + lr.OctShort;
                                    else
                                        str = str + lr.OctLong;
                                    break;
                                case 11:
                                    if (type == "b")
                                        str = str + lr.NovShort;
                                    else
                                        str = str + lr.NovLong;
                                    break;
                                case 12:
                                    if (type == "b")
                                        str = str + lr.DecShort;
                                    else
                                        str = str + lr.DecLong;
                                    break;
                            }
                            break;
                        case "d":
                            // Day 5 gives "05" here, while %e below gives "5".
                            str = str + da.ToString("00");
                            break;
                        case "e":
                            str = str + da.ToString();
                            break;
                        case "m":
                            str = str + mo.ToString("00");
                            break;
                        case "n":
                            str = str + mo.ToString();
                            break;
                        case "y":
                            // Keeps characters 2 and 3 of the year text, so a four-digit year
                            // ending in 31 gives "31".
                            str = str + ye.ToString().Substring(2, 2);
                            break;
                        case "Y":
                            str = str + ye.ToString();
                            break;
                    } //switch
                    // Steps past the literal text, the '%' and the code letter. For "%d.%m" with
                    // day 5 and month 3, the first pass gives "05" and i = 2; the next pass cuts
                    // to ".%m", copies ".", adds "03" and ends with "05.03".
                    i = i + j + 2;
                } // If we found '%'
                else
                {
                    // No further code: whatever text remains is copied as is, so "%d day" ends
                    // with " day", and the loop stops.
                    if (format.Length - i > 0)
                    {
                        str = str + format.Substring(i, format.Length - i);
                    }
                    break;
                }
            } while (i < format.Length);
            return str;

            }
            catch { MessageBox.Show(BrightAuthorUtils.GetLocalizedString("InvalidDateFormat"), BrightAuthorUtils.GetLocalizedString("DateFormat"), MessageBoxButton.OK, MessageBoxImage.Hand); return ""; }
        }

        public static string BuildTimeLabel(LocalizationResources lr)
        {
            try
            {
            string str = "";
            string format = lr.TimeFormat;
            DateTime now = DateTime.Now;

            int ho = now.Hour;
            int mi = now.Minute;
            int se = now.Second;
            // Set by either 12-hour code so the AM or PM mark is added once, after the whole
            // format is built.
            bool fAMPM = false;

            int i = 0;


            do
            {
                format = format.Substring(i, format.Length - i);
                i = 0;
                // Reset from the hour on every pass so each 12-hour code converts the original
                // hour, not one already changed by an earlier code.
                int q = ho;
                int j = format.IndexOf('%', i);
                if (j > 0)
                {
                    //Add on any literal text
                    str = str + format.Substring(i, j);
                }
                if (j >= 0 && format.Length > j + 1)
                {
                    //Parse a sample format
                    string type = format.Substring(j + 1, 1);

                    switch (type)
                    {
                        case "H":
                            str = str + ho.ToString("00");
                            break;
                        // Maps 13 to 23 down to 1 to 11 and midnight to 12, so hour 0 gives "12"
                        // and hour 13 gives "01".
                        case "I":
                            //Convert to 1-12
                            if (q > 12) q = q - 12;
                            if (q == 0) q = 12;
                            str = str + q.ToString("00");
                            fAMPM = true;
                            break;
                        case "k":
                            str = str + ho.ToString();
                            break;
                        // Same conversion without padding, so hour 9 gives "9" and hour 21 also
                        // gives "9".
                        case "l":
                            //Convert to 1-12
                            if (q > 12) q = q - 12;
                            if (q == 0) q = 12;
                            str = str + q.ToString();
                            fAMPM = true;
                            break;
                        case "M":
                            str = str + mi.ToString("00");
                            break;
                        case "S":
                            str = str + se.ToString("00");
                            break;
                    } //switch
                    // Steps past literal text, '%' and code letter, as in BuildDateLabel.
                    i = i + j + 2;
                } // If we found '%'
                else
                {
                    if (format.Length - i > 0)
                    {
                        str = str + format.Substring(i, format.Length - i);
                    }
                    break;
                }
            } while (i < format.Length);
            // Hours 0 to 11 get the AM mark and 12 to 23 the PM mark, each after a space; so hour
            // 0 with "%I:%M" reads "12:mm AM", where mm is the padded minute.
            if (fAMPM)
            {
                //Add on the AM/PM
                if (ho < 12) { str = str + " " + lr.AMFormat; } else { str = str + " " + lr.PMFormat; }
            }

            return str;

            }
            catch { MessageBox.Show(BrightAuthorUtils.GetLocalizedString("InvalidTimeFormat"), BrightAuthorUtils.GetLocalizedString("TimeFormat"), MessageBoxButton.OK, MessageBoxImage.Hand); return ""; }
        }


    } // Class DateTimeUtils
} // Namespace BrightAuthor

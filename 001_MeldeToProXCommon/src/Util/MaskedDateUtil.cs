/*
 * Builds, compares and describes in English date masks: 14 characters of year, month, day, hour,
 * minute and second in which '*' is a wildcard, optionally extended to 58 characters by 42
 * weekday/ordinal flags, an even/odd flag and a working-day/holiday flag. ToExtFormat is the
 * common entry point: concrete dates get flags computed from the calendar, with holidays looked up
 * through a DataStorage when one is given, while patterns get AnyFlag appended. Compare and the
 * IsBetween overloads build on it to order a date against a pattern, or two patterns with
 * identical flags, and return NotComparable instead of throwing. FormatTime, FormatInterval and
 * FormatFlags turn masks into readable sentences.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Globalization;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.Common.Util {

    internal sealed class MaskedDateUtil {

        private MaskedDateUtil() {}

        /// <summary>
        /// Holds 42 'X' flags, six per weekday from Monday to Sunday for the first to fifth and
        /// last occurrence in the month, all set, followed by '*' for the parity and holiday
        /// positions.
        /// </summary>
        internal static readonly string AnyFlag = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX**";

        /// <summary>
        /// A 58-character mask in which every date, time and flag position is a wildcard.
        /// </summary>
        internal static readonly string AnyDate = "**************" + AnyFlag;

        /// <summary>
        /// Sentinel returned by the Compare methods; it lies outside -1..1, so callers can test for
        /// it and the IsBetween range checks reject it.
        /// </summary>
        internal static readonly int NotComparable = int.MinValue;

        /// <summary>
        /// Indexed by a flag's position within a weekday's six-character group; the sixth slot
        /// marks the last occurrence.
        /// </summary>
        private static readonly string[] _ordinal = {
            "first",
            "second",
            "third",
            "fourth",
            "fifth",
            "last"
        };

        /// <summary>
        /// Ordered Monday first to match GetDayOfWeekNumeric and the flag groups.
        /// </summary>
        private static readonly string[] _day = {
            "Monday",
            "Tuesday",
            "Wednesday",
            "Thursday",
            "Friday",
            "Saturday",
            "Sunday"
        };

        /// <summary>
        /// Holds one holiday DataSet per DataStorage instance; GetHolidayFlag loads it on first use
        /// and then keeps it for the life of the process.
        /// </summary>
        private static Hashtable _holidayCache = new Hashtable();

        private static readonly TimeSpan _oneDay = new TimeSpan(1, 0, 0, 0);

        private static string GetMonth(string d) {
            return GetMonth(int.Parse(d, NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Accepts 1 to 12; any other value throws ArgumentException.
        /// </summary>
        private static string GetMonth(int d) {
            switch (d) {
                case 1: {
                    return "Jan";
                }
                case 2: {
                    return "Feb";
                }
                case 3: {
                    return "Mar";
                }
                case 4: {
                    return "Apr";
                }
                case 5: {
                    return "May";
                }
                case 6: {
                    return "Jun";
                }
                case 7: {
                    return "Jul";
                }
                case 8: {
                    return "Aug";
                }
                case 9: {
                    return "Sep";
                }
                case 10: {
                    return "Oct";
                }
                case 11: {
                    return "Nov";
                }
                case 12: {
                    return "Dec";
                }
                default: {
                    throw new ArgumentException("Bad month value: " + d);
                }
            }
        }

        private static string GetDayOfMonth(string d) {
            return GetDayOfMonth(int.Parse(d, NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Appends an English ordinal suffix and uses 'th' whenever the tens digit is 1: 1 gives
        /// 1st, 11 gives 11th, 13 gives 13th and 21 gives 21st.
        /// </summary>
        private static string GetDayOfMonth(int d) {
            string tmp = d + string.Empty;

            bool teen = tmp.Length > 1 && tmp[tmp.Length - 2] == '1';

            if (!teen && tmp.EndsWith("1")) {
                tmp = tmp + "st";
            } else if (!teen && tmp.EndsWith("2")) {
                tmp = tmp + "nd";
            } else if (!teen && tmp.EndsWith("3")) {
                tmp = tmp + "rd";
            } else {
                tmp = tmp + "th";
            }

            return tmp;
        }

        /// <summary>
        /// Both masks are converted to extended form first, so characters 0-7 are the date, 8-13
        /// the start time and 14 onward the flags. duration is in seconds: 5400 becomes 90 minutes
        /// and is printed as 01:30h.
        /// </summary>
        internal static string FormatInterval(string from, string to, int duration) {
            StringBuilder _result = new StringBuilder("Start at ");

            from = ToExtFormat(from);
            to = ToExtFormat(to);

            _result.Append(from.Substring(8, 2)).Append(':').Append(from.Substring(10, 2)).Append(':').Append(from.Substring(12, 2));
            _result.Append(" and lasts ").Append(GetHHMM(duration/60)).Append('h');

            string fromDateMask = from.Substring(0, 8);
            string toDateMask = to.Substring(0, 8);

            // Equal date parts give either a single 'on' date or, when both are fully wildcarded,
            // a recurring interval. Differing parts are always recurring and are described with
            // until, from or to, depending on which side is wildcarded.
            if (fromDateMask.Equals(toDateMask)) {
                if (!fromDateMask.Equals("********")) {
                    _result.Append(" on ").Append(FormatDateOnly(from, true));
                } else {
                    _result.Insert(0, " (RECURRING) ");
                }
            } else {
                _result.Insert(0, " (RECURRING) ");

                if (fromDateMask.Equals("********")) {
                    _result.Append(" until ").Append(FormatDateOnly(to, true));
                } else {
                    _result.Append(" from ").Append(FormatDateOnly(from, true));
                    if (!toDateMask.Equals("********")) _result.Append(" to ").Append(FormatDateOnly(to, true));
                }
            }

            // Only the start mask's flags are described; with default flags and differing dates,
            // the text says everyday instead.
            string fromTimeDayMask = from.Substring(14);
            if (!fromTimeDayMask.Equals(AnyFlag)) {
                _result.Append(" ").Append(FormatFlags(from));
            } else if (!fromDateMask.Equals(toDateMask)) {
                _result.Append(" everyday");
            }

            return _result.ToString();
        }


        /// <summary>
        /// Splits minutes into zero-padded hours and minutes, so 90 gives 01:30; hours are not
        /// capped at 24.
        /// </summary>
        private static string GetHHMM(int minutes) {
            int hours    = minutes/60;
            int restmins = (minutes - hours*60);

            return hours.ToString().PadLeft(2, '0') + ":" + restmins.ToString().PadLeft(2, '0');
        }


        /// <summary>
        /// Concrete dates are parsed and printed with DateTime.ToString. 14-character patterns get
        /// only the date/time sentence, and longer masks also get the flag sentence.
        /// </summary>
        internal static string FormatTime(string mask) {
            if (IsDate(mask)) {
                return DbUtil.ParseDate(mask.Substring(0, 14)).ToString();
            } else if (IsOldFormat(mask)) {
                return FormatOldTime(mask);
            } else {
                // probably IsExtFormat
                return FormatExtTime(mask);
            }
        }


        private static string FormatOldTime(string mask) {
            return FormatNonDTime(mask);
        }

        /// <summary>
        /// The time part is left out only when all of hh:mm:ss is wildcarded; a partial time such
        /// as 12:**:** is printed as it stands.
        /// </summary>
        private static string FormatNonDTime(string mask) {
            StringBuilder result = new StringBuilder(FormatDateOnly(mask));

            string tmp;

            tmp = string.Concat(mask.Substring(8, 2), ":", mask.Substring(10, 2), ":", mask.Substring(12, 2));

            if (!tmp.Equals("**:**:**")) {
                result.Append(", at ").Append(tmp);
            }

            return result.ToString();
        }

        private static string FormatDateOnly(string mask) {
            return FormatDateOnly(mask, false);
        }

        /// <summary>
        /// Chooses among eight phrasings by which of year, month and day are fully '*'. allLower is
        /// used when the phrase sits mid-sentence, as it does in FormatInterval.
        /// </summary>
        private static string FormatDateOnly(string mask, bool allLower) {
            string year  = mask.Substring(0, 4);
            string month = mask.Substring(4, 2);
            string day   = mask.Substring(6, 2);

            StringBuilder result = new StringBuilder();

            if (year.Equals("****")) {
                if (month.Equals("**")) {
                    if (day.Equals("**")) {
                        result.Append(allLower ? "every day" : "Every day");
                    } else {
                        result.Append(GetDayOfMonth(day)).Append(" day in every month");
                    }
                } else {
                    if (day.Equals("**")) {
                        result.Append(allLower ? "every day in " : "Every day in ").Append(GetMonth(month));
                    } else {
                        result.Append(allLower ? "every " : "Every ").Append(GetMonth(month));
                        result.Append(" ").Append(GetDayOfMonth(day));
                    }
                }
            } else {
                if (month.Equals("**")) {
                    if (day.Equals("**")) {
                        result.Append(allLower ? "every day in " : "Every day in ").Append(year);
                    } else {
                        result.Append(allLower ? "every " : "Every ").Append(GetDayOfMonth(day));
                        result.Append(" day in every month in ").Append(year);
                    }
                } else {
                    if (day.Equals("**")) {
                        result.Append(allLower ? "every day in " : "Every day in ").Append(GetMonth(month));
                        result.Append(" in ").Append(year);
                    } else {
                        result.Append(year).Append(", ");
                        result.Append(GetMonth(month));
                        result.Append(" ").Append(GetDayOfMonth(day));
                    }
                }
            }

            return result.ToString();
        }

        private static string FormatExtTime(string mask) {
            StringBuilder result = new StringBuilder(FormatOldTime(mask.Substring(0, 14)));
            result.Append(" ").Append(FormatFlags(mask));
            return result.ToString();
        }

        /// <summary>
        /// Builds two independent parts: a weekday/ordinal clause, written only when the 42 flag
        /// positions mix 'X' and '*', and a parenthesized parity/holiday clause. Example: a Monday
        /// group of X***** and a Friday group of XXXXXX give 'only for a day which is first Monday
        /// or Friday of the month'.
        /// </summary>
        private static string FormatFlags(string mask) {
            StringBuilder result = new StringBuilder();

            if (mask.IndexOf('X') != -1 && mask.Substring(14, 42).IndexOf('*') != -1) {
                result.Append("only for a day which is");

                bool firstAny = false;
                bool realAny  = false;
                for (int i = 0; i < 7; i++) {
                    string flags = mask.Substring(14 + i*6, 6);

                    // A fully set group means every occurrence of that weekday, so no ordinal is
                    // printed.
                    if (flags.Equals("XXXXXX")) {
                        if (firstAny) result.Append(" or");
                        result.Append(" ").Append(_day[i]);
                        firstAny = true;
                    } else {
                        bool first = false;
                        StringBuilder tmp = new StringBuilder();
                        for (int j = 0; j < flags.Length; j++) {
                            if (flags[j] == 'X') {
                                if (first) tmp.Append(", ");
                                tmp.Append(_ordinal[j]);
                                first = true;
                            }
                        }

                        if (first) {
                            if (firstAny) result.Append(" or");
                            result.Append(' ').Append(tmp.ToString()).Append(' ').Append(_day[i]);
                            firstAny = true;
                            realAny = true;
                        }
                    }
                }

                // 'of the month' is added only when at least one weekday was limited to specific
                // occurrences.
                if (realAny) result.Append(" of the month");
            }

            // '?' means the holiday status is unknown, so, like '*', it produces no clause.
            if (mask[56] != '*' || (mask[57] != '*' && mask[57] != '?')) {
                result.Append(" (only");

                switch (mask[56]) {
                    case 'E': {
                        result.Append(" even days");
                        break;
                    }
                    case 'O': {
                        result.Append(" odd days");
                        break;
                    }
                }

                switch (mask[57]) {
                    case 'W': {
                        if (mask[56] != '*') result.Append(" and");
                        result.Append(" working days");
                        break;
                    }
                    case 'H': {
                        if (mask[56] != '*') result.Append(" and");
                        result.Append(" holidays");
                        break;
                    }
                }

                result.Append(')');
            }

            // Trim drops the leading space left when only the parenthesized clause was written,
            // and the result is empty when neither clause applies.
            return result.ToString().Trim();
        }

        internal static bool IsBetween(DateTime time, string time1, string time2, int seconds) {
            return IsBetween(time, time1, time2, seconds, null);
        }

        /// <summary>
        /// Asks whether an occurrence of time1's clock time inside the window (time - seconds,
        /// time] falls within the time1..time2 range. The first candidate is the window start's own
        /// day at time1's clock time, or the next day if that is not strictly later. For example,
        /// time 10:00 with seconds 7200 gives a start of 08:00, so a time1 of 09:00 gives one
        /// candidate, 09:00 that day. Each later day is tried until the candidate passes time.
        /// </summary>
        internal static bool IsBetween(DateTime time, string time1, string time2, int seconds, DataStorage db) {

            DateTime tmp = time.Subtract(new TimeSpan(0, 0, seconds));

            // time1 must have concrete hh:mm:ss digits; otherwise GetSecondsFromMidnight throws
            // ArgumentException.
            int time1Seconds = GetSecondsFromMidnight(time1);

            if (GetSecondsFromMidnight(tmp) < time1Seconds) {
                tmp = GetTimeFromMidnight(tmp, time1Seconds);
            } else {
                tmp = GetTimeFromMidnight(tmp.Add(_oneDay), time1Seconds);
            }

            while (tmp.CompareTo(time) <= 0) {
                if (IsBetween(tmp, time1, time2, db)) return true;

                tmp = tmp.Add(_oneDay);
            }

            return false;
        }

        internal static bool IsBetween(DateTime time, String time1, String time2) {
            return IsBetween(ToExtFormat(time), time1, time2, null);
        }

        internal static bool IsBetween(DateTime time, String time1, String time2, DataStorage db) {
            return IsBetween(ToExtFormat(time, db), time1, time2, db);
        }

        internal static bool IsBetween(string time, String time1, String time2) {
            return IsBetween(time, time1, time2, null);
        }

        /// <summary>
        /// Inclusive at both ends; a NotComparable result from either comparison makes the answer
        /// false.
        /// </summary>
        internal static bool IsBetween(string time, String time1, String time2, DataStorage db) {
            int a = Compare(time, time1, db);
            int b = Compare(time, time2, db);

            return (a==1 || a==0) && (b==-1 || b==0);
        }

        internal static int Compare(DateTime time1, string time2) {
            return Compare(ToExtFormat(time1), time2, null);
        }

        internal static int Compare(DateTime time1, string time2, DataStorage db) {
            return Compare(ToExtFormat(time1, db), time2, db);
        }

        internal static int Compare(string time1, string time2) {
            return Compare(time1, time2, null);
        }

        /// <summary>
        /// Two nulls, or two NOT_SET_STRING values, are equal; either one against anything else is
        /// NotComparable. Otherwise both masks are extended. A concrete date is always passed as
        /// the first argument of CompareDateMask, and the sign is flipped back when it was the
        /// second operand; two patterns go to CompareMasks.
        /// </summary>
        internal static int Compare(string time1, string time2, DataStorage db) {
            if (time1 == null) {
                if (time2 == null) {
                    return 0;
                } else {
                    return NotComparable;
                }
            } else if (time2 == null) {
                return NotComparable;
            } else if (time1.Equals(DbUtil.NOT_SET_STRING)) {
                if (time2.Equals(DbUtil.NOT_SET_STRING)) {
                    return 0;
                } else {
                    return NotComparable;
                }
            } else if (time2.Equals(DbUtil.NOT_SET_STRING)) {
                return NotComparable;
            }

            string m1 = ToExtFormat(time1, db);
            string m2 = ToExtFormat(time2, db);

            if (IsDate(m1)) {
                return CompareDateMask(m1, m2, db);
            } else if (IsDate(m2)) {
                int result = CompareDateMask(m2, m1, db);

                if (result == NotComparable) return NotComparable;

                switch (result) {
                    case 0:
                        return 0;
                    case 1:
                        return -1;
                    case -1:
                        return 1;
                    default:
                        // CompareDateMask yields only -1, 0, 1 or NotComparable, and all of these
                        // are handled above.
                        throw new ArgumentException();
                }
            }

            return CompareMasks(m1, m2);
        }

        /// <summary>
        /// a is a concrete date and b any mask. The date matches b's flags only if at least one of
        /// the 42 weekday positions is non-'*' in both masks, b's parity is '*' or equal to a's,
        /// and b's holiday flag is '*', equal to a's, or equal to the flag looked up for a. The 14
        /// date/time characters are then compared with b's wildcards skipped.
        /// </summary>
        private static int CompareDateMask(string a, string b, DataStorage db) {
            bool patterns = false;

            int i = 14;
            while (i < 56) {
                if (a[i] == '*' || b[i] == '*') { // masked chars
                    /* ignore */
                } else {
                    patterns = true;
                    break;
                }

                i++;
            }

            if (!patterns) return NotComparable;

            if (b[56] != '*' && b[56] != a[56]) {
                return NotComparable;
            }

            if (b[57] != '*' && b[57] != a[57] && b[57] != GetHolidayFlag(a, db)) {
                return NotComparable;
            }

            return CompareDateFields(a.Substring(0, 14), b.Substring(0, 14), false);
        }

        /// <summary>
        /// Two patterns are ordered only when their flag tails are identical and their wildcards
        /// line up.
        /// </summary>
        private static int CompareMasks(string m1, string m2) {
            if (!m1.Substring(14, m1.Length-14).Equals(m2.Substring(14, m2.Length-14))) return NotComparable;

            return CompareDateFields(m1.Substring(0, 14), m2.Substring(0, 14), true);
        }

        /// <summary>
        /// Comparing character by character is chronological because the fields are fixed-width
        /// digits from year down to seconds, so the first differing concrete pair decides. With
        /// patterns set, a '*' facing a different character makes the masks not comparable;
        /// otherwise it is skipped.
        /// </summary>
        private static int CompareDateFields(string time1, string time2, bool patterns) {
            int len = time1.Length;

            for (int i = 0; i < len; i++) {
                char c1 = time1[i];
                char c2 = time2[i];

                if (c1 == c2) {
                    /* that's ok */
                } else if (c1 == '*' || c2 == '*') {
                    if (patterns) return NotComparable;
                    /* with dates, that's ok */
                } else {
                    if (c1 > c2) {
                        return 1;
                    } else {
                        return -1;
                    }
                }
            }

            return 0;
        }

        internal static bool IsOldFormat(string mask) {
            return (mask.Length==14);
        }

        internal static bool IsExtFormat(string mask) {
            return (mask.Length==58);
        }

        /// <summary>
        /// A mask is a concrete date when none of its first 14 characters is '*'; any flags after
        /// that are ignored.
        /// </summary>
        internal static bool IsDate(string mask) {
            int first   = mask.IndexOf('*');

            return first==-1 || first > 13;
        }

        internal static string ToExtFormat(DateTime c) {
            return ToExtFormat(c, null);
        }

        internal static string ToExtFormat(DateTime c, DataStorage db) {
            return ToExtFormat(MeldeTo.Util.DbUtil.Encode(c), db);
        }

        internal static string ToExtFormat(string mask) {
            return ToExtFormat(mask, null);
        }

        /// <summary>
        /// Null and NOT_SET_STRING pass through, and 58-character masks are returned unchanged. A
        /// concrete date gets its weekday's group filled from GetWeekOfMonth plus a last-occurrence
        /// mark, then E or O for the day's parity, then the holiday flag. A pattern with a wildcard
        /// in its first 14 characters simply gets AnyFlag appended.
        /// </summary>
        internal static string ToExtFormat(string mask, DataStorage db) {
            if (mask == null) return null;

            if (mask.Equals(DbUtil.NOT_SET_STRING)) return mask;

            if (IsExtFormat(mask))
                return mask;
            if (IsDate(mask)) {          // it's date
                StringBuilder res = new StringBuilder(mask);

                DateTime d;
                d = DbUtil.ParseDate((mask));

                int daynum = GetDayOfWeekNumeric(d.DayOfWeek);
                for (int i = 0; i < 7; i++) {
                    if (i == daynum) {
                        int dayinweek = GetWeekOfMonth(d);
                        for (int j = 0; j < 5; j++) {
                            if (j == dayinweek) {
                                res.Append('X');
                            } else {
                                res.Append('*');
                            }
                        }

                        // Day 29 or later (index 4) is always the last occurrence; days 22-28
                        // (index 3) are the last occurrence when the date a week later falls in
                        // another month.
                        if (dayinweek == 4) { // 5th
                            res.Append('X');
                        } else if (dayinweek == 3) { // 4th
                            if (d.Add(new TimeSpan(7, 0, 0, 0)).Month == d.Month) {
                                res.Append('*');
                            } else {
                                res.Append('X');
                            }
                        } else {
                            res.Append('*');
                        }
                    } else {
                        res.Append("******");
                    }
                }

                if ((d.Day % 2) == 0) {
                    res.Append('E');
                } else {
                    res.Append('O');
                }

                // The '?' placeholder fills position 57 so that GetHolidayFlag looks the status
                // up; without a DataStorage it stays '?'.
                char hol = GetHolidayFlag(res.ToString() + "?", db);
                res.Append(hol);

                return res.ToString();
            } else {
                return mask + AnyFlag;
            }
        }

        /// <summary>
        /// Returns the zero-based occurrence of the date's weekday within its month; e.g. the
        /// first Monday after a Saturday 1st gives 0.
        /// </summary>
        private static int GetWeekOfMonth(DateTime d) {
            // Days 1-7 give 0, days 22-28 give 3 and days 29-31 give 4, which matches the five
            // ordinal slots.
            return (d.Day - 1) / 7;
        }

        /// <summary>
        /// Monday is 0 and Sunday is 6, the same order as _day and the flag groups.
        /// </summary>
        private static int GetDayOfWeekNumeric(DayOfWeek d) {
            switch (d) {
                case DayOfWeek.Sunday: {
                    return 6;
                }
                case DayOfWeek.Monday: {
                    return 0;
                }
                case DayOfWeek.Tuesday: {
                    return 1;
                }
                case DayOfWeek.Wednesday: {
                    return 2;
                }
                case DayOfWeek.Thursday: {
                    return 3;
                }
                case DayOfWeek.Friday: {
                    return 4;
                }
                case DayOfWeek.Saturday: {
                    return 5;
                }
                default: {
                    throw new ArgumentException("Bad day of week value: " + d);
                }
            }
        }

        /// <summary>
        /// A value at position 57 other than '?' is already decided and is returned as it is.
        /// Otherwise the date is tested against each cached holiday row and gets 'H' on a match and
        /// 'W' if none matches; any exception, or a missing DataStorage, leaves '?'.
        /// </summary>
        private static char GetHolidayFlag(string mask, DataStorage db) {
            char quest = mask[57];
            if (quest != '?') return quest;
            if (db == null) return '?';

            try {
                // Replacing '?' with '*' and comparing without a DataStorage keeps the nested
                // IsBetween and Compare calls from coming back here to query holidays again.
                string m = mask.Substring(0, 57) + "*";

                DataSet hols = (DataSet) _holidayCache[db];
                if (hols == null) {
                    hols = db.ExecuteQuery(new Common.Db.Holiday.GetHoliday());
                    _holidayCache[db] = hols;
                }

                foreach (DataRow row in hols.Tables[0].Rows) {
                    if (MaskedDateUtil.IsBetween(m, DbUtil.Parse(row["fromtime"]), DbUtil.Parse(row["totime"]))) {
                        return 'H';
                    }
                }

                return 'W';
            } catch (Exception) {
                return '?';
            }
        }

        private static int GetSecondsFromMidnight(DateTime time) {
            return time.Hour*60*60 + time.Minute*60 + time.Second;
        }

        private static int GetSecondsFromMidnight(string time) {
            try {
                return int.Parse(time.Substring(8, 2))*60*60 +
                    int.Parse(time.Substring(10, 2))*60 +
                    int.Parse(time.Substring(12, 2));
            } catch (Exception) {
                throw new ArgumentException("Date " + time + " should not contain masked hh:mm:ss fileds");
            }
        }

        /// <summary>
        /// Rebuilds time's calendar day at a clock time given in seconds, so 32400 gives 09:00:00;
        /// the DateTime kind is not carried over.
        /// </summary>
        private static DateTime GetTimeFromMidnight(DateTime time, int seconds) {
            int hours = seconds/3600;
            seconds = seconds - hours*3600;
            int mins = seconds /60;
            seconds = seconds - mins*60;

            return new DateTime(time.Year, time.Month, time.Day, hours, mins, seconds);
        }

    }

}

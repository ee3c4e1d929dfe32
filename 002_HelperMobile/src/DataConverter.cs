/*
 * Extension methods that turn loosely typed input into Guid, DateTime, int, double, decimal and
 * enum values. Each returns a given default, or null, instead of throwing when the input is blank
 * or does not parse. Each object overload turns non-null input into text with ToString and hands
 * it to the string overload, which holds the parsing rules. The methods also render elapsed time
 * as relative Chinese text, convert to and from seconds since 1970, and join sequences into text.
 * IsNullOrBlank and IsEnum come from DataValidator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Helper.Mobile
{
    /// <summary>
    /// 数据类型转换器
    /// </summary>
    public static class DataConverter
    {
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static Guid ToGuid(this object input)
        {
            // Here input is typed object, so this call goes to the object overload below. A null
            // input returns the default Guid.
            return ToGuid(input, default(Guid));
        }

        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static Guid ToGuid(this object input, Guid defaultValue)
        {
            if (input == null)
            {
                return defaultValue;
            }
            // ToString is called on any non-null object, so a Guid passed in round-trips through
            // its own text form.
            return ToGuid(input.ToString(), defaultValue);
        }

        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static Guid ToGuid(this string input)
        {
            return ToGuid(input, default(Guid));
        }

        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static Guid ToGuid(this string input, Guid defaultValue)
        {
            // Blank text returns the default before parsing starts. Guid.Parse accepts the usual
            // forms, such as 32 hex digits with or without hyphens or braces. Any other text
            // throws, and the catch turns that into the default.
            if (string.IsNullOrWhiteSpace(input))
            {
                return defaultValue;
            }
            try
            {
                return Guid.Parse(input);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 当前时间距离指定时间的模糊时间
        /// </summary>
        /// <param name="time">目标时间</param>
        /// <returns>距离指定时间的模糊时间</returns>
        public static string TextSinceNow(this DateTime time)
        {
            // DateTime subtraction ignores Kind, so time must be local like DateTime.Now, or the
            // gap is off by the zone offset. A time in the future gives a negative delta and falls
            // into the first branch, "刚刚" (just now).
            var delta = DateTime.Now - time;
            if (delta.TotalMinutes < 1)
            {
                return "刚刚";
            }
            if (delta.TotalMinutes < 60)
            {
                return string.Format("{0}分钟前", (int)delta.TotalMinutes);
            }
            // For a 90-minute gap, TotalMinutes is 90 and skips the branch above, and TotalHours
            // of 1.5 truncates to "1小时前".
            if (delta.TotalHours < 24)
            {
                return string.Format("{0}小时前", (int)delta.TotalHours);
            }
            // Any gap from 24 up to 48 hours returns "昨天" (yesterday), whatever the calendar
            // dates. A 36-hour gap falls here.
            if (delta.TotalDays < 2)
            {
                return "昨天";
            }
            if (delta.TotalDays < 30)
            {
                return string.Format("{0}天前", (int)delta.TotalDays);
            }
            // Months count as 30 days: 45 days gives 1 and 364 days gives 12. From 365 days on,
            // years are used, so 400 days gives "1年前".
            if (delta.TotalDays < 365)
            {
                return string.Format("{0}个月前", (int)(delta.TotalDays / 30));
            }
            return string.Format("{0}年前", (int)(delta.TotalDays / 365));
        }

        /// <summary>
        /// 转换为日期和时间值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>日期和时间值</returns>
        public static DateTime? ToDateTimeNullable(this string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }
            DateTime dt;
            // TryParse reads the text under the current culture, so the same string can parse
            // differently, or fail, on devices with other regional settings.
            if (!DateTime.TryParse(input, out dt))
            {
                return null;
            }
            return dt;
        }

        /// <summary>
        /// 转换为日期和时间值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="format">格式</param>
        /// <returns>日期和时间值</returns>
        public static DateTime? ToDateTimeNullable(this string input, string format)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }
            try
            {
                // ParseExact needs the text to match format exactly under the current culture. A
                // mismatch, or a null format, throws, and the catch returns null.
                return DateTime.ParseExact(input, format, CultureInfo.CurrentCulture);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 转换为日期和时间值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>日期和时间值</returns>
        public static DateTime ToDateTime(this string input)
        {
            // The default is DateTime.Now, read at the call. A failed parse therefore returns the
            // current time, and a caller cannot tell it from a real result.
            return ToDateTime(input, DateTime.Now);
        }

        /// <summary>
        /// 转换为日期和时间值，不成功返回指定默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>日期和时间值</returns>
        public static DateTime ToDateTime(this string input, DateTime defaultValue)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return defaultValue;
            }
            DateTime date;
            if (!DateTime.TryParse(input, out date))
            {
                // On failure, TryParse leaves date as DateTime.MinValue, so it must be replaced
                // with the default here.
                date = defaultValue;
            }
            return date;
        }

        /// <summary>
        /// 转换为日期和时间值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="format">格式</param>
        /// <returns>日期和时间值</returns>
        public static DateTime ToDateTime(this string input, string format)
        {
            // As above, a failed parse yields the current time.
            return ToDateTime(input, format, DateTime.Now);
        }

        /// <summary>
        /// 转换为日期和时间值，不成功返回指定默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="format">格式</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>日期和时间值</returns>
        public static DateTime ToDateTime(this string input, string format, DateTime defaultValue)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return defaultValue;
            }
            try
            {
                return DateTime.ParseExact(input, format, CultureInfo.CurrentCulture);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 转换为时间戳
        /// </summary>
        /// <param name="datetime">日期和时间值</param>
        /// <returns>时间戳（秒）</returns>
        public static long ToTimestamp(this DateTime datetime)
        {
            // The 1970 start takes the Kind of datetime, and the subtraction ignores Kind. The
            // count is therefore seconds from midnight 1970 on the input's own clock, and a local
            // time is not shifted to UTC first. Convert.ToInt64 rounds to the nearest second with
            // halves to even: 2.5 seconds gives 2 and 3.5 gives 4.
            var start = new DateTime(1970, 1, 1, 0, 0, 0, datetime.Kind);
            return Convert.ToInt64((datetime - start).TotalSeconds);
        }

        /// <summary>
        /// 时间戳转换为日期和时间值
        /// </summary>
        /// <param name="timestamp">时间戳（秒）</param>
        /// <returns>日期和时间</returns>
        public static DateTime TimestampToDateTime(this long timestamp)
        {
            // DateTime.Now.Kind is Local, so the result is marked Local with no time-zone shift:
            // 86400 gives midnight on 2 January 1970. This mirrors ToTimestamp for local input. A
            // timestamp beyond the DateTime range makes AddSeconds throw.
            var start = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            return start.AddSeconds(timestamp);
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static int ToInt(this object input)
        {
            // default(int) is 0, so blank, unparsable or out-of-range input gives the same 0 as
            // the text "0".
            return ToInt(input, default(int));
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static int ToInt(this object input, int defaultValue)
        {
            if (input == null)
            {
                return defaultValue;
            }
            return ToInt(input.ToString(), defaultValue);
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static int ToInt(this string input)
        {
            return ToInt(input, default(int));
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static int ToInt(this string input, int defaultValue)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return defaultValue;
            }
            // Parsed as double, so decimal and exponent text are accepted, then truncated toward
            // zero: "3.9" gives 3, "-2.5" gives -2 and "1e3" gives 1000. Text outside the int range
            // gives the default.
            double value;
            // The range test is negated so that NaN, which double.TryParse accepts and which fails
            // every comparison, also falls to the default. The open bounds admit fractions just
            // inside the range: 2147483647.9 truncates to int.MaxValue. Parsing follows the
            // current culture and allows group separators, so "1,000" gives 1000 where a comma
            // groups digits.
            if (!double.TryParse(input, out value) || !(value > int.MinValue - 1.0 && value < int.MaxValue + 1.0))
            {
                // Every int fits exactly in a double, so the default comes back unchanged after
                // the cast.
                value = defaultValue;
            }
            return (int)value;
        }

        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static double ToDouble(this object input)
        {
            // default(int) converts implicitly to 0.0, so the overload that takes a double default
            // is chosen.
            return ToDouble(input, default(int));
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static double ToDouble(this object input, double defaultValue)
        {
            if (input == null)
            {
                return defaultValue;
            }
            return ToDouble(input.ToString(), defaultValue);
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static double ToDouble(this string input)
        {
            return ToDouble(input, default(int));
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static double ToDouble(this string input, double defaultValue)
        {
            // Unlike ToInt, the parsed value is kept as it is, with no range check or truncation,
            // so "3.9" stays 3.9.
            if (input.IsNullOrBlank())
            {
                return defaultValue;
            }
            double value;
            if (!double.TryParse(input, out value))
            {
                return defaultValue;
            }
            return value;
        }

        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static decimal ToDecimal(this object input)
        {
            // decimal.Zero is the default, so failure and the text "0" look alike.
            return ToDecimal(input, decimal.Zero);
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static decimal ToDecimal(this object input, decimal defaultValue)
        {
            if (input == null)
            {
                return defaultValue;
            }
            return ToDecimal(input.ToString(), defaultValue);
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static decimal ToDecimal(this string input)
        {
            return ToDecimal(input, decimal.Zero);
        }
        /// <summary>
        /// 转换为目标类型的值或默认值
        /// </summary>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static decimal ToDecimal(this string input, decimal defaultValue)
        {
            if (input.IsNullOrBlank())
            {
                return defaultValue;
            }
            decimal value;
            if (!decimal.TryParse(input, out value))
            {
                return defaultValue;
            }
            return value;
        }

        /// <summary>
        /// 转换为文字
        /// </summary>
        /// <param name="gender">性别</param>
        /// <returns>文字化的性别</returns>
        public static string Text(this Genders gender)
        {
            // Any value other than Man and Woman, including a number cast to Genders that names no
            // member, returns "未设置" (not set).
            switch (gender)
            {
                case Genders.Man:
                    return "男";
                case Genders.Woman:
                    return "女";
                default:
                    return "未设置";
            }
        }

        /// <summary>
        /// String.Join方法扩展
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="list">集合</param>
        /// <param name="separator">分隔符</param>
        /// <returns>连结后的字符串</returns>
        public static string AsString<T>(this IEnumerable<T> list, string separator = ",")
        {
            // IsNullOrBlank counts the items, so a lazily built sequence is enumerated once for
            // the check and again by Join. A null or empty list gives an empty string. Otherwise
            // [1, 2, 3] gives "1,2,3", and null items become empty entries.
            if (list.IsNullOrBlank())
            {
                return string.Empty;
            }
            return string.Join(separator, list);
        }

        /// <summary>
        /// 转换为枚举值或默认值
        /// </summary>
        /// <typeparam name="TEnum">枚举类型</typeparam>
        /// <param name="input">输入值</param>
        /// <returns>转换结果</returns>
        public static TEnum ToEnum<TEnum>(this string input) where TEnum : struct
        {
            return ToEnum<TEnum>(input, default(TEnum));
        }

        /// <summary>
        /// 转换为枚举值或默认值
        /// </summary>
        /// <typeparam name="TEnum">枚举类型</typeparam>
        /// <param name="input">输入值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>转换结果</returns>
        public static TEnum ToEnum<TEnum>(this string input, TEnum defaultValue) where TEnum : struct
        {
            // IsEnum accepts member names in any case, numeric text equal to a defined value, and
            // flag combinations whose text holds a comma. Anything else, such as "99" when no
            // member has that value, returns the default. Enum.Parse then repeats the same
            // case-ignoring parse that passed.
            if (!input.IsEnum<TEnum>())
            {
                return defaultValue;
            }
            return (TEnum)Enum.Parse(typeof(TEnum), input, true);
        }
    }
}

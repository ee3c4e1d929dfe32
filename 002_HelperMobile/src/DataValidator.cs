using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Helper.Mobile
{
    /// <summary>
    /// 数据校验器
    /// </summary>
    public static class DataValidator
    {
        ///<summary>
        /// 内容是否为空
        ///</summary>
        ///<param name="input">字符串</param>
        public static bool IsNullOrBlank(this string input)
        {
            if (input == null)
            {
                return true;
            }
            return string.IsNullOrWhiteSpace(input);
        }

        ///<summary>
        /// 检查类型实例的序列是否为空
        ///</summary>
        public static bool IsNullOrBlank<T>(this IEnumerable<T> input)
        {
            // Count() walks the whole sequence. A null or zero-length sequence counts as blank.
            return (input == null || input.Count() < 1);
        }

        ///<summary>
        /// 是否是电子邮件
        ///</summary>
        ///<param name="input">字符串</param>
        public static bool IsEmail(this string input)
        {
            // The local part is word characters joined by single '-' or '.'. The domain needs at
            // least one dot, e.g. "a.b@x-y.com".
            return RegexMatch(input, @"^\w+((-\w+)|(\.\w+))*\@[A-Za-z0-9]+((\.|-)[A-Za-z0-9]+)*\.[A-Za-z0-9]+$");
        }

        ///<summary>
        /// 是否是手机号码
        ///</summary>
        ///<param name="phone">字符串</param>
        public static bool IsPhoneNumber(this string phone)
        {
            if (phone.IsNullOrBlank())
            {
                return false;
            }
            // Requires "1", then a digit 3–9, then nine more digits, and nothing else.
            return RegexMatch(phone, @"^1[3-9][0-9]{9}$");
        }

        ///<summary>
        /// 是否匹配正则表达式
        ///</summary>
        ///<param name="input">字符串</param>
        ///<param name="pattern">正则表达式</param>
        public static bool RegexMatch(this string input, string pattern)
        {
            return RegexMatch(input, pattern, RegexOptions.None);
        }

        ///<summary>
        /// 是否匹配正则表达式
        ///</summary>
        ///<param name="input">字符串</param>
        ///<param name="pattern">正则表达式</param>
        ///<param name="options">匹配选项</param>
        public static bool RegexMatch(this string input, string pattern, RegexOptions options)
        {
            if (input.IsNullOrBlank())
            {
                return false;
            }
            return Regex.IsMatch(input, pattern, options);
        }

        /// <summary>
        /// 返回用户昵称是否有效
        /// </summary>
        /// <param name="value">输入用户名</param>
        /// <returns>有效返回true,无效返回false</returns>
        public static bool IsValidUserName(string value)
        {
            if(value.IsNullOrBlank())
                return false;
            
            // \w already covers Unicode letters, digits and underscore. Spaces fail: "张三_01"
            // passes, "a b" does not.
            return RegexMatch(value, @"^[\u4E00-\u9FA5\uF900-\uFA2D\w\d]+$");
        }

        ///<summary>
        /// 是否是枚举定义成员的值
        ///</summary>
        ///<typeparam name="TEnum">枚举类型</typeparam>
        ///<param name="input">字符串</param>
        public static bool IsEnum<TEnum>(this string input) where TEnum : struct
        {
            if (input.IsNullOrBlank())
            {
                return false;
            }

            TEnum vEnum;
            // The comma test admits [Flags] combinations such as "Read, Write", which IsDefined
            // rejects. Undefined numbers such as "99" fail.
            if (Enum.TryParse<TEnum>(input, true, out vEnum) && (Enum.IsDefined(typeof(TEnum), vEnum) || vEnum.ToString().Contains(",")))
            {
                return true;
            }

            return false;
        }
    }
}

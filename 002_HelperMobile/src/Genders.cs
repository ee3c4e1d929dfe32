/*
 * Gender codes; Male and Female are aliases sharing the values of Man and Woman.
 */
namespace Helper.Mobile
{
    /// <summary>
    /// 性别，Man/Male、Woman/Female 是同一个值
    /// </summary>
    public enum Genders
    {
        Unknown = 0,
        Man = 1,
        Woman = 2,
        Male = Man,
        Female = Woman
    }
}

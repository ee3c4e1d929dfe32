using System.Collections.Generic;
using Helper.Mobile.Serialization;

namespace Helper.Mobile.Region
{
    /// <summary>
    /// 区县（列表来自随程序发布的 districts.json）
    /// </summary>
    public class District
    {
        /// <summary>
        /// 行政区划代码
        /// </summary>
        public string AdCode { get; set; }

        /// <summary>
        /// 所属城市编码（City.Code）
        /// </summary>
        public string CityCode { get; set; }

        /// <summary>
        /// 所有区县
        /// </summary>
        public static IList<District> GetAll() => City.ReadResource("districts.json").FromJson<List<District>>();
    }
}

/*
 * A city record that loads from an embedded JSON list and is passed between screens as a Parcel.
 * The private Parcel constructor must read the four strings in the same order WriteToParcel writes
 * them, and the CREATOR exported to Java builds cities through that constructor.
 */
using System.Collections.Generic;
using System.IO;
using Android.OS;
using Android.Runtime;
using Helper.Mobile.Serialization;

namespace Helper.Mobile.Region
{
    /// <summary>
    /// 城市（城市列表来自随程序发布的 cities.json）
    /// </summary>
    public class City : ParcelObject
    {
        /// <summary>
        /// The parameterless constructor is the one JSON parsing uses.
        /// </summary>
        public City()
        {
        }

        private City(Parcel parcel) : base(parcel)
        {
            // Same order as WriteToParcel: Code, Name, Pinyin, AdCode.
            Code = parcel.ReadString();
            Name = parcel.ReadString();
            Pinyin = parcel.ReadString();
            AdCode = parcel.ReadString();
        }

        public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(Code);
            dest.WriteString(Name);
            dest.WriteString(Pinyin);
            dest.WriteString(AdCode);
        }

        /// <summary>
        /// ExportField makes this the static CREATOR field Android looks up to rebuild a City from
        /// a Parcel.
        /// </summary>
        [Java.Interop.ExportField("CREATOR")]
        public static ParcelCreator<City> Creator() => ParcelCreator<City>.Create(p => new City(p));

        /// <summary>
        /// 城市编码（电话区号，与定位的 CityCode 相同）
        /// </summary>
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 拼音
        /// </summary>
        public string Pinyin { get; set; }

        /// <summary>
        /// 行政区划代码
        /// </summary>
        public string AdCode { get; set; }

        /// <summary>
        /// 所有城市
        /// </summary>
        public static IList<City> GetAll() => ReadResource("cities.json").FromJson<List<City>>();

        internal static string ReadResource(string name)
        {
            // Looks up the resource by its manifest name in City's assembly; District reads
            // through here too. An unknown name gives a null stream, and StreamReader throws on
            // it.
            using (var stream = typeof(City).Assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}

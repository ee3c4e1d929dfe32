/*
 * Holds one resolved place (province, city, district, area code, address, title and coordinates)
 * and moves it between local key-value storage, an Android Parcel and the AMap location and search
 * objects. The parameterless constructor reloads the last stored place. The constructor taking an
 * AMapLocation writes the place back through WriteStorage, and only when IsValid holds, so storage
 * keeps the last valid fix. The private Parcel constructor must read fields in the order
 * WriteToParcel writes them. LocationRequest carries the same five settable fields that
 * LocationInfo leaves to JSON.
 */
using Android.OS;
using Android.Runtime;
using Com.Amap.Api.Location;
using Com.Amap.Api.Services.Core;
using Helper.Mobile;
using Helper.Mobile.Serialization;
using Newtonsoft.Json;
using System;

namespace Helper.Mobile.Location
{
    public sealed class LocationInfo : ParcelObject
    {
        /// <summary>
        /// WriteStorage and the parameterless constructor use these nine keys. Renaming one leaves
        /// a value stored under the old key that is never read again.
        /// </summary>
        private const string SHARE_PROVINCE = "loc_province";
        private const string SHARE_CITY_CODE = "loc_citycode";
        private const string SHARE_CITY_NAME = "loc_cityname";
        private const string SHARE_DISTRICT = "loc_district";
        private const string SHARE_ADCODE = "loc_adcode";
        private const string SHARE_ADDRESS = "loc_address";
        private const string SHARE_ADDRESS_TITLE = "loc_addresstitle";
        private const string SHARE_LATITUDE = "loc_latitude";
        private const string SHARE_LONGITUDE = "loc_longitude";
        public LocationInfo()
        {
            Province = AppContext.GetLocalStorage(SHARE_PROVINCE) ?? string.Empty;
            CityCode = AppContext.GetLocalStorage(SHARE_CITY_CODE) ?? string.Empty;
            CityName = AppContext.GetLocalStorage(SHARE_CITY_NAME) ?? string.Empty;
            District = AppContext.GetLocalStorage(SHARE_DISTRICT) ?? string.Empty;
            AdCode = AppContext.GetLocalStorage(SHARE_ADCODE) ?? string.Empty;
            Address = AppContext.GetLocalStorage(SHARE_ADDRESS) ?? string.Empty;
            AddressTitle = AppContext.GetLocalStorage(SHARE_ADDRESS_TITLE) ?? string.Empty;
            Latitude = DataConverter.ToDouble(AppContext.GetLocalStorage(SHARE_LATITUDE));
            Longitude = DataConverter.ToDouble(AppContext.GetLocalStorage(SHARE_LONGITUDE));
        }

        /// <summary>
        /// Copies all nine fields and does not touch storage.
        /// </summary>
        public LocationInfo(LocationInfo other)
        {
            this.Province = other.Province;
            this.CityCode = other.CityCode;
            this.CityName = other.CityName;
            this.District = other.District;
            this.AdCode = other.AdCode;
            this.Address = other.Address;
            this.AddressTitle = other.AddressTitle;
            this.Latitude = other.Latitude;
            this.Longitude = other.Longitude;
        }

        private void WriteStorage()
        {
            if (!this.IsValid)
            {
                return;
            }
            AppContext.SetLocalStorage(SHARE_PROVINCE, Province);
            AppContext.SetLocalStorage(SHARE_CITY_CODE, CityCode);
            AppContext.SetLocalStorage(SHARE_CITY_NAME, CityName);
            AppContext.SetLocalStorage(SHARE_DISTRICT, District);
            AppContext.SetLocalStorage(SHARE_ADCODE, AdCode);
            AppContext.SetLocalStorage(SHARE_ADDRESS, Address);
            AppContext.SetLocalStorage(SHARE_ADDRESS_TITLE, AddressTitle);
            AppContext.SetLocalStorage(SHARE_LATITUDE, this.Latitude.ToString());
            AppContext.SetLocalStorage(SHARE_LONGITUDE, this.Longitude.ToString());
        }

        /// <summary>
        /// Address joins city, district, street and street number with no separator. WriteStorage
        /// runs last because IsValid reads the fields set above it.
        /// </summary>
        internal LocationInfo(AMapLocation result)
        {
            this.Province = result.Province;
            this.CityCode = result.CityCode;
            this.CityName = result.City;
            this.District = result.District;
            this.AdCode = result.AdCode;
            this.Address = result.City + result.District + result.Street + result.StreetNum;
            this.AddressTitle = result.PoiName;
            this.Latitude = result.Latitude;
            this.Longitude = result.Longitude;
            WriteStorage();

        }

        /// <summary>
        /// Unlike the AMapLocation constructor, District comes from Snippet and Address joins city
        /// name, AdName and Snippet. Nothing is written to storage here.
        /// </summary>
        public LocationInfo(PoiItem data)
        {
            this.Province = data.ProvinceName;
            this.CityCode = data.CityCode;
            this.CityName = data.CityName;
            this.District = data.Snippet;
            this.AdCode = data.AdCode;
            this.Address = string.Format("{0}{1}{2}", data.CityName, data.AdName, data.Snippet);
            this.AddressTitle = data.Title;
            this.Latitude = data.LatLonPoint.Latitude;
            this.Longitude = data.LatLonPoint.Longitude;
        }

        /// <summary>
        /// After base(parcel), the nine values are read in exactly the order WriteToParcel writes
        /// them. Swapping any two shifts every later field.
        /// </summary>
        private LocationInfo(Parcel parcel) : base(parcel)
        {
            this.Province = parcel.ReadString();
            this.CityCode = parcel.ReadString();
            this.CityName = parcel.ReadString();
            this.District = parcel.ReadString();
            this.AdCode = parcel.ReadString();
            this.Address = parcel.ReadString();
            this.AddressTitle = parcel.ReadString();
            this.Latitude = parcel.ReadDouble();
            this.Longitude = parcel.ReadDouble();
        }

        public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(this.Province);
            dest.WriteString(this.CityCode);
            dest.WriteString(this.CityName);
            dest.WriteString(this.District);
            dest.WriteString(this.AdCode);
            dest.WriteString(this.Address);
            dest.WriteString(this.AddressTitle);
            dest.WriteDouble(this.Latitude);
            dest.WriteDouble(this.Longitude);
        }

        /// <summary>
        /// Exported as the Java field CREATOR so Android can rebuild an instance from a Parcel
        /// through the private constructor.
        /// </summary>
        [Java.Interop.ExportField("CREATOR")]
        public static new ParcelCreator<LocationInfo> Creator()
        {
            return ParcelCreator<LocationInfo>.Create(p => new LocationInfo(p));
        }

        /// <summary>
        /// These four get-only values are set only in constructors and are left out of JSON. Only
        /// AdCode, Address, AddressTitle, Latitude and Longitude serialize.
        /// </summary>
        [JsonIgnore]
        public string Province { get; }
        [JsonIgnore]
        public string CityCode { get; }
        [JsonIgnore]
        public string CityName { get; }
        [JsonIgnore]
        public string District { get; }
        /// <summary>
        /// Both coordinates must be strictly positive, so a latitude of 0 gives false. AdCode,
        /// CityCode, CityName and Address must be non-blank. Province, District and AddressTitle
        /// are not checked.
        /// </summary>
        [JsonIgnore]
        public bool IsValid
        {
            get
            {
                return this.Latitude > 0 &&
                        this.Longitude > 0 &&
                        !DataValidator.IsNullOrBlank(this.AdCode) &&
                        !DataValidator.IsNullOrBlank(this.CityCode) &&
                        !DataValidator.IsNullOrBlank(this.CityName) &&
                        !DataValidator.IsNullOrBlank(this.Address);
            }
        }

        public override string ToString()
        {
            // Longitude is printed before latitude, e.g. "[lon,lat][citycode -
            // adcode]CityDistrictAddress（title）". The title sits in full-width parentheses.
            return string.Format("[{0},{1}][{2} - {3}]{4}{5}{6}（{7}）", this.Longitude, this.Latitude, this.CityCode, this.AdCode, this.CityName, this.District, this.Address, this.AddressTitle);
        }

        public string AdCode { get; set; }
        public string Address { get; set; }
        public string AddressTitle { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
    /// <summary>
    /// Carries the same five fields that LocationInfo serializes. The URL passes to the Request
    /// base.
    /// </summary>
    public sealed class LocationRequest : Request
    {
        public LocationRequest(string url) : base(url)
        {
        }

        public string AdCode { get; set; }
        public string Address { get; set; }
        public string AddressTitle { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

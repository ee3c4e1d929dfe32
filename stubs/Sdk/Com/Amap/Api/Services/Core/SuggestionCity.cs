// Stands in for the AMap search SDK's com.amap.api.services.core.SuggestionCity (named by PoiResult's signature only).
using Android.Runtime;

namespace Com.Amap.Api.Services.Core
{
    [Register("com/amap/api/services/core/SuggestionCity", DoNotGenerateAcw = true)]
    public class SuggestionCity : Java.Lang.Object
    {
    }
}

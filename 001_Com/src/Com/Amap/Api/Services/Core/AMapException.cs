using System;

using Android.Runtime;

namespace Com.Amap.Api.Services.Core {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']"
	[global::Android.Runtime.Register ("com/amap/api/services/core/AMapException", DoNotGenerateAcw=true)]
	public class AMapException : global::Java.Lang.Exception {
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='AMAP_ID_NOT_EXIST']"
		[Register ("AMAP_ID_NOT_EXIST")]
		public const string AmapIdNotExist = "检索的id不存在，请检查输入是否正确";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='AMAP_ID_NOT_EXIST_CODE']"
		[Register ("AMAP_ID_NOT_EXIST_CODE")]
		public const int AmapIdNotExistCode = 2001;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='AMAP_LICENSE_IS_EXPIRED']"
		[Register ("AMAP_LICENSE_IS_EXPIRED")]
		public const string AmapLicenseIsExpired = "短串分享认证失败";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='AMAP_LICENSE_IS_EXPIRED_CODE']"
		[Register ("AMAP_LICENSE_IS_EXPIRED_CODE")]
		public const int AmapLicenseIsExpiredCode = 1901;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='AMAP_SIGNATURE_ERROR']"
		[Register ("AMAP_SIGNATURE_ERROR")]
		public const string AmapSignatureError = "签名错误";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='AMAP_SIGNATURE_ERROR_CODE']"
		[Register ("AMAP_SIGNATURE_ERROR_CODE")]
		public const int AmapSignatureErrorCode = 1001;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='AMAP_TABLEID_NOT_EXIST']"
		[Register ("AMAP_TABLEID_NOT_EXIST")]
		public const string AmapTableidNotExist = "检索的tableid不存在，请检查是否配置";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='AMAP_TABLEID_NOT_EXIST_CODE']"
		[Register ("AMAP_TABLEID_NOT_EXIST_CODE")]
		public const int AmapTableidNotExistCode = 2000;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_BINDER_KEY']"
		[Register ("ERROR_BINDER_KEY")]
		public const string ErrorBinderKey = "未开通附近功能";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_BINDER_KEY']"
		[Register ("ERROR_CODE_BINDER_KEY")]
		public const int ErrorCodeBinderKey = 16;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_CONNECTION']"
		[Register ("ERROR_CODE_CONNECTION")]
		public const int ErrorCodeConnection = 30;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_FAILURE_AUTH']"
		[Register ("ERROR_CODE_FAILURE_AUTH")]
		public const int ErrorCodeFailureAuth = 32;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_ID_NOT_FOUND']"
		[Register ("ERROR_CODE_ID_NOT_FOUND")]
		public const int ErrorCodeIdNotFound = 46;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_INVALID_PARAMETER']"
		[Register ("ERROR_CODE_INVALID_PARAMETER")]
		public const int ErrorCodeInvalidParameter = 24;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_IO']"
		[Register ("ERROR_CODE_IO")]
		public const int ErrorCodeIo = 21;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_NULL_PARAMETER']"
		[Register ("ERROR_CODE_NULL_PARAMETER")]
		public const int ErrorCodeNullParameter = 25;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_OUT_OF_SERVICE']"
		[Register ("ERROR_CODE_OUT_OF_SERVICE")]
		public const int ErrorCodeOutOfService = 45;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_OVER_DIRECTION_RANGE']"
		[Register ("ERROR_CODE_OVER_DIRECTION_RANGE")]
		public const int ErrorCodeOverDirectionRange = 44;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_PROTOCOL']"
		[Register ("ERROR_CODE_PROTOCOL")]
		public const int ErrorCodeProtocol = 29;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_QUOTA']"
		[Register ("ERROR_CODE_QUOTA")]
		public const int ErrorCodeQuota = 35;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_REQUEST']"
		[Register ("ERROR_CODE_REQUEST")]
		public const int ErrorCodeRequest = 36;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_ROUTE_FAILURE']"
		[Register ("ERROR_CODE_ROUTE_FAILURE")]
		public const int ErrorCodeRouteFailure = 43;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_SCODE']"
		[Register ("ERROR_CODE_SCODE")]
		public const int ErrorCodeScode = 60;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_SERVER']"
		[Register ("ERROR_CODE_SERVER")]
		public const int ErrorCodeServer = 34;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_SERVICE']"
		[Register ("ERROR_CODE_SERVICE")]
		public const int ErrorCodeService = 33;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_SHARE_SEARCH_FAILURE']"
		[Register ("ERROR_CODE_SHARE_SEARCH_FAILURE")]
		public const int ErrorCodeShareSearchFailure = 37;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_SOCKET']"
		[Register ("ERROR_CODE_SOCKET")]
		public const int ErrorCodeSocket = 22;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_SOCKE_TIME_OUT']"
		[Register ("ERROR_CODE_SOCKE_TIME_OUT")]
		public const int ErrorCodeSockeTimeOut = 23;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_UNKNOWN']"
		[Register ("ERROR_CODE_UNKNOWN")]
		public const int ErrorCodeUnknown = 31;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_UNKNOW_HOST']"
		[Register ("ERROR_CODE_UNKNOW_HOST")]
		public const int ErrorCodeUnknowHost = 27;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_UNKNOW_SERVICE']"
		[Register ("ERROR_CODE_UNKNOW_SERVICE")]
		public const int ErrorCodeUnknowService = 28;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_UPLOADAUTO_STARTED']"
		[Register ("ERROR_CODE_UPLOADAUTO_STARTED")]
		public const int ErrorCodeUploadautoStarted = 15;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_UPLOAD_EMPTY_OBJECT']"
		[Register ("ERROR_CODE_UPLOAD_EMPTY_OBJECT")]
		public const int ErrorCodeUploadEmptyObject = 12;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_UPLOAD_SHORT_INTERVAL']"
		[Register ("ERROR_CODE_UPLOAD_SHORT_INTERVAL")]
		public const int ErrorCodeUploadShortInterval = 11;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_UPLOAD_WRONG_ID']"
		[Register ("ERROR_CODE_UPLOAD_WRONG_ID")]
		public const int ErrorCodeUploadWrongId = 13;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_UPLOAD_WRONG_POINT']"
		[Register ("ERROR_CODE_UPLOAD_WRONG_POINT")]
		public const int ErrorCodeUploadWrongPoint = 14;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_URL']"
		[Register ("ERROR_CODE_URL")]
		public const int ErrorCodeUrl = 26;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CODE_USERKEY_PLAT_NOMATCH']"
		[Register ("ERROR_CODE_USERKEY_PLAT_NOMATCH")]
		public const int ErrorCodeUserkeyPlatNomatch = 39;
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_CONNECTION']"
		[Register ("ERROR_CONNECTION")]
		public const string ErrorConnection = "http连接失败 - ConnectionException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_FAILURE_AUTH']"
		[Register ("ERROR_FAILURE_AUTH")]
		public const string ErrorFailureAuth = "key鉴权失败";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_ID_NOT_FOUND']"
		[Register ("ERROR_ID_NOT_FOUND")]
		public const string ErrorIdNotFound = "未包含团购深度信息";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_INVALID_PARAMETER']"
		[Register ("ERROR_INVALID_PARAMETER")]
		public const string ErrorInvalidParameter = "无效的参数 - IllegalArgumentException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_IO']"
		[Register ("ERROR_IO")]
		public const string ErrorIo = "IO 操作异常 - IOException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_NULL_PARAMETER']"
		[Register ("ERROR_NULL_PARAMETER")]
		public const string ErrorNullParameter = "空指针异常 - NullPointException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_OUT_OF_SERVICE']"
		[Register ("ERROR_OUT_OF_SERVICE")]
		public const string ErrorOutOfService = "规划点（包括起点、终点、途经点）不在中国陆地范围内";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_OVER_DIRECTION_RANGE']"
		[Register ("ERROR_OVER_DIRECTION_RANGE")]
		public const string ErrorOverDirectionRange = "步行路径规划超出范围";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_PROTOCOL']"
		[Register ("ERROR_PROTOCOL")]
		public const string ErrorProtocol = "协议解析错误 - ProtocolException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_QUOTA']"
		[Register ("ERROR_QUOTA")]
		public const string ErrorQuota = "请求次数超过配额";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_REQUEST']"
		[Register ("ERROR_REQUEST")]
		public const string ErrorRequest = "请求错误";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_ROUTE_FAILURE']"
		[Register ("ERROR_ROUTE_FAILURE")]
		public const string ErrorRouteFailure = "路线计算失败";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_SCODE']"
		[Register ("ERROR_SCODE")]
		public const string ErrorScode = "用户MD5安全码未通过";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_SERVER']"
		[Register ("ERROR_SERVER")]
		public const string ErrorServer = "服务不存在或服务正在维护中";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_SERVICE']"
		[Register ("ERROR_SERVICE")]
		public const string ErrorService = "服务返回信息失败";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_SHARE_SEARCH_FAILURE']"
		[Register ("ERROR_SHARE_SEARCH_FAILURE")]
		public const string ErrorShareSearchFailure = "短串分享异常失败";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_SOCKET']"
		[Register ("ERROR_SOCKET")]
		public const string ErrorSocket = "socket 连接异常 - SocketException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_SOCKE_TIME_OUT']"
		[Register ("ERROR_SOCKE_TIME_OUT")]
		public const string ErrorSockeTimeOut = "socket 连接超时 - SocketTimeoutException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_UNKNOWN']"
		[Register ("ERROR_UNKNOWN")]
		public const string ErrorUnknown = "未知的错误";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_UNKNOW_HOST']"
		[Register ("ERROR_UNKNOW_HOST")]
		public const string ErrorUnknowHost = "未知主机 - UnKnowHostException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_UNKNOW_SERVICE']"
		[Register ("ERROR_UNKNOW_SERVICE")]
		public const string ErrorUnknowService = "服务器连接失败 - UnknownServiceException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_UPLOADAUTO_STARTED']"
		[Register ("ERROR_UPLOADAUTO_STARTED")]
		public const string ErrorUploadautoStarted = "已开启自动上传";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_URL']"
		[Register ("ERROR_URL")]
		public const string ErrorUrl = "url异常 - MalformedURLException";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_USERID']"
		[Register ("ERROR_USERID")]
		public const string ErrorUserid = "USERID非法";
		// Metadata.xml XPath constant field reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/field[@name='ERROR_USERKEY_PLAT_NOMATCH']"
		[Register ("ERROR_USERKEY_PLAT_NOMATCH")]
		public const string ErrorUserkeyPlatNomatch = "请求key与绑定平台不符";

		/// <summary>
		/// This field holds the global class reference filled in by FindClass the first time it is
		/// used; later reads reuse it.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// The "new" modifier hides the base exception's class reference, so members of this class
		/// resolve against the AMapException Java class rather than the base Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/amap/api/services/core/AMapException", ref java_class_handle);
			}
		}

		/// <summary>
		/// The base wrapper uses this class to decide when a call must go non-virtually to the Java
		/// implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// ErrorCode and ErrorMessage compare the runtime type with this value to choose virtual or
		/// non-virtual dispatch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AMapException); }
		}

		/// <summary>
		/// This constructor is used when the runtime wraps an existing Java object; transfer states
		/// whether this wrapper takes over the given reference.
		/// </summary>
		protected AMapException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// This is cached once per process, not per instance; it stays zero until the first
		/// exact-type construction.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/constructor[@name='AMapException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe AMapException (string p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the object is being wrapped around an existing Java instance
			// that Java already created, so no second Java object may be made here.
			if (Handle != IntPtr.Zero)
				return;

			// A null p0 is passed to Java as a null string reference rather than rejected.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// There is exactly one argument slot, matching the single String parameter in the
				// "(Ljava/lang/String;)V" signature; the signature and the slot count must change
				// together.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// A managed subclass needs its own Java peer type, so the instance is created from
				// GetType() rather than from this class's Java class. Calling the cached
				// constructor id here would build a plain AMapException peer, and overrides in the
				// subclass would never be reached from Java.
				if (GetType () != typeof (AMapException)) {
					// The new local reference is handed over with TransferLocalRef, so the wrapper
					// takes ownership and the local reference must not be deleted separately.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					// Creation is split into two steps so the managed handle is set before the
					// Java constructor runs. Any Java callback made during construction then finds
					// this object instead of creating a new wrapper.
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", __args);
					return;
				}

				// The method id is looked up once and cached for every later call. A race between
				// threads can only store the same id twice.
				if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
				// On the exact-type path the cached constructor id of this class is used directly,
				// which avoids a lookup by name on every construction.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, __args);
			} finally {
				// The Java string made from p0 is a local reference owned by this constructor, and
				// it is freed even when instance creation throws. The Java constructor has already
				// received it by then, so freeing it here does not affect the new object.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// This is cached per process, like the String constructor id above.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/constructor[@name='AMapException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public AMapException ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means an existing Java instance is being wrapped, so
			// constructing a new one would leave two peers for one managed object.
			if (Handle != IntPtr.Zero)
				return;

			// As in the String constructor, a subclass must be created from its own Java peer type
			// so that its overrides can be reached from Java.
			if (GetType () != typeof (AMapException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				// The handle is set before the Java constructor runs, so callbacks made during
				// construction resolve to this object.
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The "()V" constructor id is cached after the first lookup; like the handle check
			// above, this path only runs when the exact type is this class.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static Delegate cb_getErrorCode;
#pragma warning disable 0169
		/// <summary>
		/// This method is named in the Register attribute on ErrorCode and is looked up by name
		/// when a subclass overrides the property; renaming it breaks that lookup.
		/// </summary>
		static Delegate GetGetErrorCodeHandler ()
		{
			// The delegate is created lazily and kept in a static field, so that it stays alive
			// while Java can still call through it for the registered getErrorCode override.
			if (cb_getErrorCode == null)
				cb_getErrorCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetErrorCode);
			return cb_getErrorCode;
		}

		static int n_GetErrorCode (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because native__this belongs to the calling Java frame; this
			// method only borrows it to find the existing managed wrapper.
			global::Com.Amap.Api.Services.Core.AMapException __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.AMapException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// This call is virtual, so a managed override of ErrorCode supplies the value returned
			// to Java.
			return __this.ErrorCode;
		}
#pragma warning restore 0169

		/// <summary>
		/// This stays zero until ErrorCode is first read on any instance.
		/// </summary>
		static IntPtr id_getErrorCode;
		/// <summary>
		/// This reads the code held by the Java exception. The code constants above hold the values
		/// it can be compared against.
		/// </summary>
		public virtual int ErrorCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/method[@name='getErrorCode' and count(parameter)=0]"
			[Register ("getErrorCode", "()I", "GetGetErrorCodeHandler")]
			get {
				// The cached id always belongs to this class's Java type. It is valid only on the
				// exact-type path, which is why the subclass path looks its method id up again
				// from ThresholdClass.
				if (id_getErrorCode == IntPtr.Zero)
					id_getErrorCode = JNIEnv.GetMethodID (class_ref, "getErrorCode", "()I");
				// The virtual JNI call is only used when the runtime type is exactly this class.
				// For a managed subclass, a virtual call would dispatch back into the subclass
				// override through n_GetErrorCode and recurse forever, so the Java base
				// implementation is called non-virtually instead.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getErrorCode);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getErrorCode", "()I"));
			}
		}

		static Delegate cb_getErrorMessage;
#pragma warning disable 0169
		/// <summary>
		/// This method is referenced by name from the Register attribute on ErrorMessage, so its
		/// name must stay in step with that attribute.
		/// </summary>
		static Delegate GetGetErrorMessageHandler ()
		{
			// The delegate is kept in a static field so that it is not collected while Java still
			// holds the native method bound to it.
			if (cb_getErrorMessage == null)
				cb_getErrorMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetErrorMessage);
			return cb_getErrorMessage;
		}

		static IntPtr n_GetErrorMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Core.AMapException __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.AMapException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The result becomes a new Java local reference that is returned to the Java caller,
			// so it is not deleted here. A null ErrorMessage is returned as a null Java string.
			return JNIEnv.NewString (__this.ErrorMessage);
		}
#pragma warning restore 0169

		/// <summary>
		/// This stays zero until ErrorMessage is first read on any instance.
		/// </summary>
		static IntPtr id_getErrorMessage;
		/// <summary>
		/// This reads the message text held by the Java exception and returns it as a managed
		/// string.
		/// </summary>
		public virtual string ErrorMessage {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.core']/class[@name='AMapException']/method[@name='getErrorMessage' and count(parameter)=0]"
			[Register ("getErrorMessage", "()Ljava/lang/String;", "GetGetErrorMessageHandler")]
			get {
				// The id is cached the same way as the getErrorCode id, and is used only when the
				// runtime type equals ThresholdType.
				if (id_getErrorMessage == IntPtr.Zero)
					id_getErrorMessage = JNIEnv.GetMethodID (class_ref, "getErrorMessage", "()Ljava/lang/String;");
				// Same rule as ErrorCode: a subclass that overrides ErrorMessage must reach the
				// Java getErrorMessage non-virtually, or the call would loop back into its own
				// override.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getErrorMessage), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getErrorMessage", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}

// Stands in for the Java side of the push SDK's com.valbedor.sdk.PushManager: the state of the device's push registration.
// The client id stays null until the push stand-in registers the device (ClientId).
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Com.Valbedor.Sdk;

namespace Sdk.Valbedor
{
    [JavaClass("com/valbedor/sdk/PushManager")]
    public sealed class PushManager
    {
        const int Ok = 0, NotRegistered = 1;   // setTag: the app counts 0 as success

        static readonly PushManager instance = new PushManager();
        static string[] tags = new string[0];

        /// <summary>The context passed to initialize; null until the app initializes the SDK.</summary>
        public static object Context { get; private set; }

        /// <summary>The id the push service gave this device; set by the push stand-in once it has registered.</summary>
        public static string ClientId { get; set; }

        /// <summary>The tags last set.</summary>
        public static IReadOnlyList<string> Tags => tags;

        [JavaMethod("getInstance", "()Lcom/valbedor/sdk/PushManager;")]
        static PushManager GetInstance() => instance;

        [JavaMethod("initialize", "(Landroid/content/Context;)V")]
        void Initialize(object context) => Context = context;

        [JavaMethod("getClientid", "(Landroid/content/Context;)Ljava/lang/String;")]
        string GetClientid(object context) => ClientId;

        [JavaMethod("setTag", "(Landroid/content/Context;[Lcom/valbedor/sdk/Tag;)I")]
        int SetTag(object context, Tag[] tags)
        {
            if (Context == null || ClientId == null) return NotRegistered;
            PushManager.tags = tags.Select(t => t.Name).ToArray();
            return Ok;
        }
    }
}

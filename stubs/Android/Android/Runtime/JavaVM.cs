// Stands in for the Java VM behind JNI (the object and class side that Android.Runtime.JNIEnv and Java.Lang.Object use).
//
// Handles. Every "Java object" is a C# object with one handle for life (a local and a global reference are that same handle;
// DeleteLocalRef/DeleteGlobalRef do nothing). Java objects are:
//  - string (java/lang/String), System.Array (a Java array: object[] of Java objects, or a primitive array), any other
//    System.Collections.IList (java/util/ArrayList), a class (java/lang/Class);
//  - a Java.Lang.Object made in C# ("managed-backed"): a plain C# subclass made with `new` gets its handle when something reads
//    Handle (e.g. passes it as a JNI argument). Its Java class is the nearest [Register] name of its type; a Java call on it goes
//    to the [Register(name, signature, connector)] member of its type or interfaces, through the connector, as on a device;
//  - an instance of a Java class written in C# (below). Its managed peer (the binding class) is attached by SetHandle, or made by
//    GetObject<T> through the peer type's (IntPtr, JniHandleOwnership) constructor.
//
// Java classes written in C#. A C# class marked [JavaClass("jni/Name")] is the Java class of that name; its constructors and
// methods marked [JavaMethod("name", "signature")] ("<init>" for constructors, static methods for static Java methods) are its
// Java members; its superclass is the C# base class when that is a [JavaClass] too, else java/lang/Object. Parameters take the
// C# form of each JNI value: primitives; string for java/lang/String; IntPtr for the raw handle (e.g. a listener to call back
// through JNIEnv); otherwise the Java object itself (a [JavaClass] instance, a managed-backed peer, object[] for an array).
// A returned object becomes its handle. A call to a member nothing implements throws NotSupportedException naming it.
//
// Registration. An assembly holding [JavaClass] types does nothing else: when a class name is looked up that no read assembly
// implements, the VM reads every loaded assembly that references Mono.Android and loads, transitively, the assemblies these
// reference (so a call from amap or Com.Valbedor.Sdk loads Sdk); assemblies loaded later are read at the next miss.
//
// Main thread. What Java delivers "on the main thread" (listener callbacks of asynchronous SDK calls) goes through
// PostToMainThread: the thread pool until the device points it at its UI looper.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class JavaMethodAttribute : Attribute
    {
        public JavaMethodAttribute(string name, string signature) { Name = name; Signature = signature; }
        public string Name { get; }
        public string Signature { get; }
    }

    public static class JavaVM
    {
        public static Action<Action> PostToMainThread = action => ThreadPool.QueueUserWorkItem(_ => action());

        static JavaVM()
        {
            AppDomain.CurrentDomain.AssemblyLoad += (s, e) => newAssemblies = true;
        }

        internal sealed class JavaClass
        {
            public JavaClass(string name) { Name = name; }
            public readonly string Name;
            public Type Impl;
            public readonly Dictionary<string, MethodBase> Members = new Dictionary<string, MethodBase>();
            public JavaClass Super => Impl?.BaseType?.GetCustomAttribute<JavaClassAttribute>() is JavaClassAttribute a ? Class(a.Name) : Name == "java/lang/Object" ? null : Class("java/lang/Object");
        }

        sealed class Entry
        {
            public object Value;
            public IJavaObject Peer;
        }

        sealed class Identity : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }

        static readonly object sync = new object();
        static readonly Dictionary<IntPtr, Entry> entries = new Dictionary<IntPtr, Entry>();
        static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(new Identity());
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        static readonly List<string[]> methods = new List<string[]> { null };
        static readonly Dictionary<string, IntPtr> methodIds = new Dictionary<string, IntPtr>();
        static readonly Dictionary<string, string[]> signatures = new Dictionary<string, string[]>();
        static readonly Dictionary<string, Delegate> connectors = new Dictionary<string, Delegate>();
        static readonly HashSet<Assembly> read = new HashSet<Assembly>();
        static bool newAssemblies = true;
        static long last = 0x1000;

        // ---- handles ----

        /// <summary>The handle of a Java object (a peer's own handle for an IJavaObject); 0 for null.</summary>
        public static IntPtr ToHandle(object value)
        {
            if (value == null) return IntPtr.Zero;
            if (value is IJavaObject peer) return peer.Handle;
            return NewHandle(value);
        }

        /// <summary>The Java object behind a handle (for a managed-backed object, the peer itself); null for 0.</summary>
        public static object JavaObject(IntPtr handle) => handle == IntPtr.Zero ? null : Get(handle).Value;

        internal static IntPtr NewHandle(object value)
        {
            lock (sync)
            {
                if (value != null && handles.TryGetValue(value, out var h)) return h;
                h = new IntPtr(++last);
                entries[h] = new Entry { Value = value };
                if (value != null) handles[value] = h;
                return h;
            }
        }

        static Entry Get(IntPtr handle)
        {
            lock (sync)
                return entries.TryGetValue(handle, out var e) ? e : throw new ArgumentException($"Java stand-in: invalid JNI handle 0x{handle.ToInt64():x}");
        }

        internal static void AttachPeer(IntPtr handle, IJavaObject peer)
        {
            lock (sync)
            {
                var e = Get(handle);
                if (e.Value == null) handles[e.Value = peer] = handle;
                e.Peer = peer;
            }
        }

        internal static void DetachPeer(IntPtr handle, IJavaObject peer)
        {
            lock (sync)
                if (entries.TryGetValue(handle, out var e) && e.Peer == peer) e.Peer = null;
        }

        internal static object GetPeer(IntPtr handle, Type type)
        {
            if (handle == IntPtr.Zero) return null;
            var e = Get(handle);
            var peer = e.Peer;
            if (peer != null && type.IsInstanceOfType(peer)) return peer;
            if (type.IsInstanceOfType(e.Value)) return e.Value;
            var make = e.Value is string && type.IsAssignableFrom(typeof(Java.Lang.String)) ? typeof(Java.Lang.String)
                : type.IsInterface || type.IsAbstract ? type.Assembly.GetType(type.FullName + "Invoker") : type;
            if (make == null) throw new InvalidCastException($"Java stand-in: no Invoker for {type}");
            try
            {
                return Activator.CreateInstance(make, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        // the Java value that stands for a managed value (a peer's Java object)
        internal static object ToJava(object value)
        {
            if (value is IJavaObject peer)
            {
                var h = peer.Handle;
                return h == IntPtr.Zero ? null : Get(h).Value;
            }
            return value;
        }

        // the managed value of the given type for a Java value
        internal static object ToManaged(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return value.ToString();
            if (type.IsArray && value is Array array)
            {
                var result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(ToManaged(array.GetValue(i), type.GetElementType()), i);
                return result;
            }
            if (typeof(IJavaObject).IsAssignableFrom(type)) return GetPeer(NewHandle(value), type);
            throw new InvalidCastException($"Java stand-in: cannot pass {value.GetType()} as {type}");
        }

        // ---- classes ----

        internal static JavaClass Class(string name)
        {
            lock (sync)
                if (classes.TryGetValue(name, out var c) && c.Impl != null) return c;
            ReadAssemblies();
            lock (sync)
            {
                if (!classes.TryGetValue(name, out var c)) classes[name] = c = new JavaClass(name);
                return c;
            }
        }

        internal static IntPtr ClassHandle(string name) => NewHandle(Class(name));

        internal static JavaClass ClassOf(object value)
        {
            switch (value)
            {
                case JavaClass _: return Class("java/lang/Class");
                case string _: return Class("java/lang/String");
                case Array _: return Class("[Ljava/lang/Object;");
                case IList _ when !(value is IJavaObject): return Class("java/util/ArrayList");
            }
            return ClassOfType(value.GetType());
        }

        internal static JavaClass ClassOfType(Type type)
        {
            foreach (var t in Bases(type))
            {
                var name = t.GetCustomAttribute<JavaClassAttribute>(false)?.Name ?? t.GetCustomAttribute<RegisterAttribute>(false)?.Name;
                if (name != null) return Class(name);
            }
            return Class("java/lang/Object");
        }

        internal static JavaClass ClassOfHandle(IntPtr handle) => Get(handle).Value as JavaClass ?? throw new ArgumentException("Java stand-in: not a class handle");

        internal static bool IsInstanceOf(object value, JavaClass cls)
        {
            if (value == null) return false;
            for (var c = ClassOf(value); c != null; c = c.Super)
                if (c == cls) return true;
            var t = value.GetType();
            return t.GetInterfaces().Concat(Bases(t)).Any(i => i.GetCustomAttribute<RegisterAttribute>(false)?.Name == cls.Name);
        }

        static IEnumerable<Type> Bases(Type t)
        {
            for (; t != null; t = t.BaseType) yield return t;
        }

        static void ReadAssemblies()
        {
            lock (read)
            {
                if (!newAssemblies) return;
                newAssemblies = false;
                var loaded = AppDomain.CurrentDomain.GetAssemblies();
                var names = new HashSet<string>(loaded.Select(a => a.GetName().Name));
                var queue = new Queue<Assembly>(loaded.Where(a => !a.IsDynamic));
                var self = typeof(JavaVM).Assembly;
                while (queue.Count > 0)
                {
                    var asm = queue.Dequeue();
                    var refs = asm.GetReferencedAssemblies();
                    if (asm != self && !refs.Any(r => r.Name == self.GetName().Name)) continue;
                    if (read.Add(asm)) Read(asm);
                    foreach (var r in refs)
                        if (names.Add(r.Name))
                            try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
                }
            }
        }

        static void Read(Assembly asm)
        {
            Type[] types;
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
            foreach (var type in types)
            {
                var name = type.GetCustomAttribute<JavaClassAttribute>(false)?.Name;
                if (name == null) continue;
                lock (sync)
                {
                    if (!classes.TryGetValue(name, out var c)) classes[name] = c = new JavaClass(name);
                    c.Impl = type;
                    const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
                    foreach (var m in type.GetConstructors(all).Cast<MethodBase>().Concat(type.GetMethods(all)))
                        if (m.GetCustomAttribute<JavaMethodAttribute>() is JavaMethodAttribute a) c.Members[a.Name + a.Signature] = m;
                }
            }
        }

        // ---- methods ----

        internal static IntPtr MethodId(string name, string signature)
        {
            lock (sync)
            {
                if (!methodIds.TryGetValue(name + signature, out var id))
                {
                    methodIds[name + signature] = id = new IntPtr(methods.Count);
                    methods.Add(new[] { name, signature });
                }
                return id;
            }
        }

        static string[] Method(IntPtr id)
        {
            lock (sync)
                return id.ToInt64() > 0 && id.ToInt64() < methods.Count ? methods[(int)id] : throw new ArgumentException("Java stand-in: invalid method id");
        }

        internal static string MethodSignature(IntPtr id) => Method(id)[1];

        // the parameter descriptors of a JNI signature, then the return descriptor
        internal static string[] Signature(string sig)
        {
            lock (sync)
                if (signatures.TryGetValue(sig, out var known)) return known;
            var parts = new List<string>();
            for (int i = 1; i < sig.Length;)
            {
                if (sig[i] == ')') { i++; continue; }
                int start = i;
                while (sig[i] == '[') i++;
                i = sig[i] == 'L' ? sig.IndexOf(';', i) + 1 : i + 1;
                parts.Add(sig.Substring(start, i - start));
            }
            lock (sync) signatures[sig] = parts.ToArray();
            return parts.ToArray();
        }

        static MethodBase Find(JavaClass cls, string name, string sig, bool inherited)
        {
            for (var c = cls; c != null; c = inherited ? c.Super : null)
                lock (sync)
                    if (c.Members.TryGetValue(name + sig, out var m)) return m;
            return null;
        }

        static NotSupportedException Missing(JavaClass cls, string name, string sig)
            => new NotSupportedException($"Java stand-in: {cls.Name}.{name}{sig} is not implemented");

        internal static JValue Call(IntPtr self, IntPtr nonvirtualClass, IntPtr methodId, JValue[] args)
        {
            var m = Method(methodId);
            var target = JavaObject(self) ?? throw new NullReferenceException($"Java stand-in: {m[0]}{m[1]} called on null");
            if (nonvirtualClass == IntPtr.Zero && target is IJavaObject peer && Connector(peer.GetType(), m[0], m[1]) is Delegate d)
                return CallManaged(d, self, m[1], args);
            var cls = nonvirtualClass == IntPtr.Zero ? ClassOf(target) : ClassOfHandle(nonvirtualClass);
            var impl = Find(cls, m[0], m[1], true);
            if (impl != null && !impl.IsStatic && impl.DeclaringType.IsInstanceOfType(target)) return Invoke(impl, target, m[1], args);
            switch (m[0] + m[1])
            {
                case "equals(Ljava/lang/Object;)Z": return new JValue(ReferenceEquals(target, JavaObject(args[0].l)));
                case "hashCode()I": return new JValue(RuntimeHelpers.GetHashCode(target));
                case "toString()Ljava/lang/String;": return new JValue(NewHandle(target.ToString()));
            }
            throw Missing(cls, m[0], m[1]);
        }

        internal static JValue CallStatic(IntPtr classHandle, IntPtr methodId, JValue[] args)
        {
            var m = Method(methodId);
            var cls = ClassOfHandle(classHandle);
            var impl = Find(cls, m[0], m[1], true);
            if (impl == null || !impl.IsStatic) throw Missing(cls, m[0], m[1]);
            return Invoke(impl, null, m[1], args);
        }

        internal static IntPtr New(JavaClass cls, string sig, JValue[] args, bool acw)
        {
            var ctor = Find(cls, "<init>", sig, false);
            if (ctor != null) return Invoke(ctor, null, sig, args, true).l;
            if (acw && cls.Impl == null) return NewHandle(null);   // a Java class made in C#: the peer's base constructor attaches it
            throw Missing(cls, "<init>", sig);
        }

        // the Java class a managed type's constructor creates: the nearest implemented [Register] class, else a managed-backed object
        internal static IntPtr New(Type type, string sig, JValue[] args)
        {
            foreach (var t in Bases(type))
            {
                var name = t.GetCustomAttribute<RegisterAttribute>(false)?.Name;
                if (name != null && Class(name) is JavaClass c && c.Impl != null) return New(c, sig, args, false);
            }
            return NewHandle(null);
        }

        static JValue Invoke(MethodBase impl, object target, string sig, JValue[] args, bool create = false)
        {
            var desc = Signature(sig);
            var ps = impl.GetParameters();
            var values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) values[i] = FromJValue(args[i], desc[i], ps[i].ParameterType);
            object result;
            try
            {
                result = create ? ((ConstructorInfo)impl).Invoke(values) : impl.Invoke(target, values);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
            if (create) return new JValue(NewHandle(result));
            return ToJValue(result, desc[desc.Length - 1]);
        }

        static object FromJValue(JValue v, string desc, Type type)
        {
            switch (desc[0])
            {
                case 'Z': return v.z != 0;
                case 'B': return v.b;
                case 'C': return v.c;
                case 'S': return v.s;
                case 'I': return v.i;
                case 'J': return v.j;
                case 'F': return v.f;
                case 'D': return v.d;
            }
            return type == typeof(IntPtr) ? v.l : ToManaged(JavaObject(v.l), type);
        }

        static JValue ToJValue(object value, string desc)
        {
            switch (desc[0])
            {
                case 'V': return default(JValue);
                case 'Z': return new JValue((bool)value);
                case 'B': return new JValue(Convert.ToSByte(value));
                case 'C': return new JValue(Convert.ToChar(value));
                case 'S': return new JValue(Convert.ToInt16(value));
                case 'I': return new JValue(Convert.ToInt32(value));
                case 'J': return new JValue(Convert.ToInt64(value));
                case 'F': return new JValue(Convert.ToSingle(value));
                case 'D': return new JValue(Convert.ToDouble(value));
            }
            return new JValue(value is IntPtr h ? h : ToHandle(value));
        }

        // ---- Java → managed: the peer's [Register] connector ----

        static Delegate Connector(Type type, string name, string sig)
        {
            var key = type.AssemblyQualifiedName + "|" + name + sig;
            lock (sync)
                if (connectors.TryGetValue(key, out var known)) return known;
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var reg = Bases(type).Concat(type.GetInterfaces()).SelectMany(t => t.GetMethods(all).Select(m => (m, a: m.GetCustomAttribute<RegisterAttribute>())))
                .FirstOrDefault(x => x.a != null && x.a.Name == name && x.a.Signature == sig && !string.IsNullOrEmpty(x.a.Connector));
            Delegate d = null;
            if (reg.a != null)
            {
                var parts = reg.a.Connector.Split(new[] { ':' }, 2);
                var owner = parts.Length > 1 ? Type.GetType(parts[1].Replace('/', '+'), true) : reg.m.DeclaringType;
                d = (Delegate)owner.GetMethod(parts[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            lock (sync) connectors[key] = d;
            return d;
        }

        static JValue CallManaged(Delegate d, IntPtr self, string sig, JValue[] args)
        {
            var desc = Signature(sig);
            var values = new object[desc.Length + 1];
            values[0] = IntPtr.Zero;
            values[1] = self;
            for (int i = 0; i < desc.Length - 1; i++) values[i + 2] = FromJValue(args[i], desc[i], typeof(IntPtr));
            try
            {
                return ToJValue(d.DynamicInvoke(values), desc[desc.Length - 1]);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}

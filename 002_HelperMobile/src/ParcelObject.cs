using System;
using System.Linq.Expressions;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Newtonsoft.Json;

namespace Helper.Mobile
{
    /// <summary>
    /// Android uses this IParcelableCreator to rebuild T from a Parcel and to allocate arrays of T.
    /// </summary>
    public class ParcelCreator<T> : Java.Lang.Object, IParcelableCreator
        where T : Java.Lang.Object, new()
    {
        private readonly Func<Parcel, T> _fun;

        private static ParcelCreator<T> _creator;

        /// <summary>
        /// 创建自定义的IParcelableCreator
        /// </summary>
        /// <returns>自定义的IParcelableCreator</returns>
        public static ParcelCreator<T> Create(Func<Parcel, T> func)
        {
            // There is one creator per T. The first Create call fixes the delegate, and later
            // calls return that instance whatever func they pass.
            if (_creator == null)
            {
                _creator = new ParcelCreator<T>(func);
            }

            return _creator;
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ParcelCreator(Func<Parcel, T> func)
        {
            _fun = func;
        }

        /// <summary>
        /// IParcelableCreator的实现方法
        /// </summary>
        /// <param name="source">包裹</param>
        /// <returns>对象实例</returns>
        public Java.Lang.Object CreateFromParcel(Parcel source)
        {
            // The delegate must read values in the same order WriteToParcel wrote them.
            return _fun(source);
        }

        /// <summary>
        /// IParcelableCreator的实现方法
        /// </summary>
        /// <param name="size">大小</param>
        /// <returns>序列</returns>
        public Java.Lang.Object[] NewArray(int size)
        {
            return new T[size];
        }
    }

    /// <summary>
    /// 可封装到包裹的类型的基类
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public abstract class ParcelObject : Java.Lang.Object, IParcelable
    {
        /// <summary>
        /// 构造
        /// </summary>
        protected ParcelObject()
        {
        }

        /// <summary>
        /// 从包裹构造
        /// </summary>
        /// <param name="parcel">包裹</param>
        protected ParcelObject(Parcel parcel)
        {
        }

        /// <summary>
        /// IParcelable的实现方法
        /// </summary>
        /// <returns>返回零</returns>
        public virtual int DescribeContents()
        {
            // Zero declares no special contents such as file descriptors. Subclasses that write
            // them must override this.
            return 0;
        }

        /// <summary>
        /// IParcelable的实现方法
        /// </summary>
        /// <param name="dest">包裹</param>
        /// <param name="flags">标记</param>
        public abstract void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }
}

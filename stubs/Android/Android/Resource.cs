// Stands in for Xamarin.Android's Android.Resource (android.R): the framework's resource ids the app names. The numbers are the
// stand-in's own: one range a type (attr, color, id) counted from 0x20000000, which no app id uses (an app's are 0x7f……).
namespace Android
{
    public sealed class Resource
    {
        internal const int AttributeBase = 0x20010000, ColorBase = 0x20020000, IdBase = 0x20030000;

        public sealed class Attribute
        {
            public const int ActivityCloseEnterAnimation = AttributeBase + 1;
            public const int ActivityCloseExitAnimation = AttributeBase + 2;
            public const int ActivityOpenEnterAnimation = AttributeBase + 3;
            public const int ActivityOpenExitAnimation = AttributeBase + 4;
            public const int Text = AttributeBase + 5;
            public const int TextColor = AttributeBase + 6;
            public const int TextSize = AttributeBase + 7;
            public const int WindowAnimationStyle = AttributeBase + 8;
        }

        public sealed class Color
        {
            public const int HoloBlueBright = ColorBase + 1;
            public const int HoloBlueLight = ColorBase + 2;
            public const int HoloGreenLight = ColorBase + 3;
            public const int HoloOrangeLight = ColorBase + 4;
            public const int HoloRedLight = ColorBase + 5;
            public const int Transparent = ColorBase + 6;
        }

        public sealed class Id
        {
            public const int Home = IdBase + 1;
        }
    }
}

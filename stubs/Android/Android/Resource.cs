// Stands in for Xamarin.Android's Android.Resource (android.R): the framework's resource ids the app names.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int ActivityCloseEnterAnimation = 16842938;
            public const int ActivityCloseExitAnimation = 16842939;
            public const int ActivityOpenEnterAnimation = 16842936;
            public const int ActivityOpenExitAnimation = 16842937;
            public const int Text = 16843087;
            public const int TextColor = 16842904;
            public const int TextSize = 16842901;
            public const int WindowAnimationStyle = 16842926;
        }

        public sealed class Color
        {
            public const int Black = 17170444;
            public const int HoloBlueBright = 17170459;
            public const int HoloBlueLight = 17170450;
            public const int HoloGreenLight = 17170452;
            public const int HoloOrangeLight = 17170456;
            public const int HoloRedLight = 17170454;
            public const int Transparent = 17170445;
            public const int White = 17170443;
        }

        public sealed class Id
        {
            public const int Home = 16908332;
        }
    }
}

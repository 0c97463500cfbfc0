// Stand-in for Android.Util of the Android host (Mono.Android): only the members the app calls.
namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }
}

// Stand-in for Android.Util of the Android host (Mono.Android): only the members the app calls.
namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2.625f;
    }

    /// <summary>
    /// The log (logcat): lines go to System.Diagnostics.Trace.
    /// </summary>
    public static class Log
    {
        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Error(string tag, string msg) => Write("E", tag, msg);

        private static int Write(string priority, string tag, string msg)
        {
            System.Diagnostics.Trace.WriteLine($"{priority}/{tag}: {msg}");
            return msg?.Length ?? 0;
        }
    }

    /// <summary>
    /// The attributes of a layout element, as the inflater read them.
    /// </summary>
    public interface IAttributeSet
    {
    }
}

// Stand-in for Java.Lang of the Android host (Mono.Android): only the members the app calls.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        private readonly object value;

        public Object()
        {
        }

        private Object(object value)
        {
            this.value = value;
        }

        public void Dispose()
        {
        }

        public static implicit operator Object(bool value) => new Object(value);

        public static explicit operator bool(Object value) => value?.value is bool b && b;
    }
}

namespace Java.Security
{
    public class SecureRandom : Java.Lang.Object
    {
    }
}

namespace Java.Net
{
    public class Socket : Java.Lang.Object
    {
    }

    public class InetAddress : Java.Lang.Object
    {
    }
}

namespace Java.Util.Concurrent
{
    public sealed class TimeUnit : Java.Lang.Object
    {
        public static TimeUnit Milliseconds { get; } = new TimeUnit(1);

        private TimeUnit(long milliseconds)
        {
            this.milliseconds = milliseconds;
        }

        private readonly long milliseconds;

        public long ToMillis(long duration) => duration * milliseconds;
    }
}

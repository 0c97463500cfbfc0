// Stand-in for Java.Lang, Java.Lang.Reflect and the other Java namespaces of the Android host (Mono.Android): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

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

        public Class Class => Class.FromType(GetType());

        public void Dispose()
        {
        }

        public static implicit operator Object(bool value) => new Object(value);

        public static implicit operator Object(Object[] value) => new Object(value);

        public static explicit operator bool(Object value) => value?.value is bool b && b;
    }

    public interface ICharSequence
    {
    }

    public class Class : Object
    {
        private Class()
        {
        }

        /// <summary>
        /// Every type gets the same empty Class here, whereas Java's class object describes the
        /// type and its real fields.
        /// </summary>
        public static Class FromType(Type type) => new Class();

        public Reflect.Field GetDeclaredField(string name) => new Reflect.Field(name);
    }
}

namespace Java.Lang.Reflect
{
    /// <summary>
    /// A private field of the framework: there is none here, so Get gives back what Set stored (null or 0 at first).
    /// </summary>
    public class Field : Java.Lang.Object
    {
        private static readonly ConditionalWeakTable<Java.Lang.Object, Dictionary<string, Java.Lang.Object>> values = new ConditionalWeakTable<Java.Lang.Object, Dictionary<string, Java.Lang.Object>>();
        private readonly string name;

        internal Field(string name)
        {
            this.name = name;
        }

        public bool Accessible { get; set; }

        public Java.Lang.Object Get(Java.Lang.Object target) => target != null && values.GetOrCreateValue(target).TryGetValue(name, out var value) ? value : null;

        /// <summary>
        /// Always 0, even after Set; Java reads the field's int value.
        /// </summary>
        public int GetInt(Java.Lang.Object target) => 0;

        public void Set(Java.Lang.Object target, Java.Lang.Object value)
        {
            if (target != null)
            {
                values.GetOrCreateValue(target)[name] = value;
            }
        }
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

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }
}

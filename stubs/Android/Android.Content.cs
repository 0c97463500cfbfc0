// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res of the Android host (Mono.Android): only the members the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string ClipboardService = "clipboard";

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService:
                    return new Android.Net.ConnectivityManager();
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                case ClipboardService:
                    return ClipboardManager.Instance;
                default:
                    return null;
            }
        }

        public void StartActivity(Intent intent) => Host.StartActivity(intent);

        public string PackageName => ResourceTable.Manifest.Attribute("package")?.Value ?? string.Empty;

        public PackageManager PackageManager { get; } = new PackageManager();

        public Resources Resources { get; } = new Resources();

        public string GetString(int resId) => Resources.GetString(resId);

        public Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        /// <summary>
        /// The mode argument is ignored in this stub and the same file is opened whatever mode is
        /// passed.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
    }

    public class ContextWrapper : Context
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTask = 0x00008000
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent(string action) : this(action, null)
        {
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// The context is ignored and only the class is kept; in Android the context supplies the
        /// package of the named component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        /// <summary>The activity class this intent names, if any.</summary>
        public Type ComponentType { get; }

        public ActivityFlags Flags { get; set; }

        /// <summary>The extras put on the intent, by key.</summary>
        public IDictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>
        /// The MIME type is dropped in this stub; Android's setType stores it and clears any data
        /// set before.
        /// </summary>
        public Intent SetType(string type) => this;

        public Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Extras[ExtraIntent] = target;
            chooser.Extras[ExtraTitle] = title;
            return chooser;
        }

        /// <summary>The action, the data and the extras' values.</summary>
        public override string ToString() => string.Join(" ", new object[] { Action, Data }.Concat(Extras.Values).Where(v => v != null));
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        void Apply();
        bool Commit();
    }

    /// <summary>
    /// Preferences kept in a JSON file, {Host.DataFolder}/shared_prefs/{name}.json.
    /// </summary>
    internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        private readonly string path;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private SharedPreferences(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (var property in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                {
                    var v = property.Value;
                    values[property.Name] = v.ValueKind == JsonValueKind.String ? v.GetString()
                        : v.ValueKind == JsonValueKind.Number ? v.GetInt64()
                        : v.ValueKind == JsonValueKind.True ? true
                        : v.ValueKind == JsonValueKind.False ? false
                        : (object)null;
                }
            }
        }

        internal static SharedPreferences Open(string name)
        {
            var path = Path.Combine(Host.DataFolder, "shared_prefs", name + ".json");
            lock (open)
            {
                if (!open.TryGetValue(path, out var preferences))
                {
                    open[path] = preferences = new SharedPreferences(path);
                }

                return preferences;
            }
        }

        private T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                // A stored value of another type is converted here (a string "5" read with GetInt
                // gives 5), where Android throws ClassCastException.
                return values.TryGetValue(key, out var value) && value != null ? (T)Convert.ChangeType(value, typeof(T)) : defValue;
            }
        }

        public string GetString(string key, string defValue) => Get(key, defValue);

        public int GetInt(string key, int defValue) => Get(key, defValue);

        public long GetLong(string key, long defValue) => Get(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences owner;
            private readonly Dictionary<string, object> changes = new Dictionary<string, object>();

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                lock (changes)
                {
                    changes[key] = value;
                }

                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);

            /// <summary>
            /// Apply writes the file at once here, just as Commit; Android's Apply updates memory
            /// at once and writes to disk in the background.
            /// </summary>
            public void Apply() => Commit();

            public bool Commit()
            {
                lock (owner.values)
                {
                    lock (changes)
                    {
                        foreach (var change in changes)
                        {
                            // A null string removes the key, as in Android.
                            if (change.Value == null)
                            {
                                owner.values.Remove(change.Key);
                            }
                            else
                            {
                                owner.values[change.Key] = change.Value;
                            }
                        }

                        changes.Clear();
                    }

                    Directory.CreateDirectory(Path.GetDirectoryName(owner.path));
                    File.WriteAllText(owner.path, JsonSerializer.Serialize(owner.values));
                }

                // A failed write throws here instead of making Commit return false as in Android.
                return true;
            }
        }
    }

    public class ClipData : Java.Lang.Object
    {
        public string Text { get; private set; }

        /// <summary>
        /// The label is dropped in this stub; Android keeps it in the clip's description.
        /// </summary>
        public static ClipData NewPlainText(string label, string text) => new ClipData { Text = text };
    }

    public class ClipboardManager : Java.Lang.Object
    {
        internal static readonly ClipboardManager Instance = new ClipboardManager();

        public ClipData PrimaryClip { get; set; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
    }

    /// <summary>
    /// Answers from the app's Properties/AndroidManifest.xml.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Any package name and flags give this app's manifest values here; Android throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var manifest = ResourceTable.Manifest;
            int.TryParse(manifest.Attribute(ResourceTable.Android + "versionCode")?.Value, out var code);
            return new PackageInfo
            {
                VersionName = manifest.Attribute(ResourceTable.Android + "versionName")?.Value,
                VersionCode = code
            };
        }
    }
}

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        /// <summary>
        /// States and colours are discarded in this stub; Android keeps them and picks a colour per
        /// view state.
        /// </summary>
        public ColorStateList(int[][] states, int[] colors)
        {
        }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new int[] { color });
    }

    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public string GetString(int id) => ResourceTable.GetValue("string", id) ?? throw new NotFoundException("String resource " + id);

        /// <summary>
        /// An unknown id gives black here, where Android throws Resources.NotFoundException.
        /// </summary>
        public int GetColor(int id) => Android.Graphics.Color.ParseColor(ResourceTable.GetValue("color", id) ?? "#000000");

        /// <summary>
        /// Any id gives a drawable here with no lookup; Android throws Resources.NotFoundException
        /// for an id it does not know.
        /// </summary>
        public Drawable GetDrawable(int id) => new BitmapDrawable(id);

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    /// <summary>
    /// The app's resources: ids and names from its Resource class (found by reflection) and the XML
    /// files it embeds with logical names such as "Resources/layout/main.axml".
    /// </summary>
    internal static class ResourceTable
    {
        internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
        private static Assembly assembly;
        private static Dictionary<string, int> ids;
        private static Dictionary<string, string> names;
        private static Dictionary<string, string> values;
        private static readonly Dictionary<string, XElement> files = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);

        internal static Assembly AppAssembly
        {
            get => assembly;
            set
            {
                if (assembly == null)
                {
                    assembly = value;
                }
            }
        }

        private static void Load()
        {
            if (ids != null)
            {
                return;
            }

            var table = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            var reverse = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var resource = AppAssembly?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            foreach (var kind in resource?.GetNestedTypes() ?? new Type[0])
            {
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var value = (int)field.GetValue(null);
                    table[kind.Name + "/" + field.Name] = value;
                    reverse[kind.Name + "/" + value] = field.Name;
                }
            }

            names = reverse;
            ids = table;
        }

        private static string Kind(string kind)
        {
            switch (kind.ToLowerInvariant())
            {
                case "anim":
                    return "Animation";
                case "attr":
                    return "Attribute";
                default:
                    return kind;
            }
        }

        /// <summary>The id of @kind/name (0 when unknown).</summary>
        internal static int GetId(string kind, string name)
        {
            Load();
            return ids.TryGetValue(Kind(kind) + "/" + name, out var id) ? id : 0;
        }

        /// <summary>The id a "@+id/x" or "@layout/x" reference names.</summary>
        internal static int Resolve(string reference)
        {
            var parts = reference.TrimStart('@', '+').Split('/');
            return parts.Length == 2 ? GetId(parts[0], parts[1]) : 0;
        }

        /// <summary>The name of the id in Resource.{kind} (null when unknown).</summary>
        internal static string GetName(string kind, int id)
        {
            Load();
            return names.TryGetValue(Kind(kind) + "/" + id, out var name) ? name : null;
        }

        /// <summary>An embedded XML file of the app, read once.</summary>
        internal static XElement Open(string path)
        {
            lock (files)
            {
                if (!files.TryGetValue(path, out var root))
                {
                    var name = AppAssembly?.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, path, StringComparison.OrdinalIgnoreCase));
                    if (name != null)
                    {
                        using (var stream = AppAssembly.GetManifestResourceStream(name))
                        {
                            root = XDocument.Load(stream).Root;
                        }
                    }

                    files[path] = root;
                }

                return root;
            }
        }

        internal static XElement Manifest => Open("Properties/AndroidManifest.xml") ?? new XElement("manifest");

        internal static XElement OpenXml(string folder, int id)
        {
            var name = GetName(folder, id);
            return name == null ? null : Open($"Resources/{folder}/{name}.axml") ?? Open($"Resources/{folder}/{name}.xml");
        }

        /// <summary>A string or colour of Resources/values/*.xml, by id.</summary>
        internal static string GetValue(string kind, int id)
        {
            if (values == null)
            {
                var found = new Dictionary<string, string>();
                foreach (var file in AppAssembly?.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/", StringComparison.OrdinalIgnoreCase)) ?? new string[0])
                {
                    foreach (var element in Open(file).Elements())
                    {
                        found[element.Name.LocalName + "/" + element.Attribute("name")?.Value] = element.Value;
                    }
                }

                values = found;
            }

            var name = GetName(kind, id);
            return name != null && values.TryGetValue(kind + "/" + name, out var value) ? value : null;
        }

        /// <summary>A layout attribute's text, with "@string/x" replaced by the string.</summary>
        internal static string Text(string value)
        {
            return value != null && value.StartsWith("@string/", StringComparison.Ordinal) ? GetValue("string", Resolve(value)) : value;
        }
    }
}

// Stand-in for the device: the host's part (start the app, relay a user's input, show the screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using OBRIVIK.MOB.PRO.Droid;

namespace OBRIVIK.MOB.PRO.Device
{
    /// <summary>
    /// Commands: tap ID, type ID TEXT, enter ID, item ID N, back, menu ID|N, refresh ID,
    /// finger ok|fail, pan LAT LNG, marker N, wait MS, screen. Each returns the screen as it is
    /// afterwards, then what the app handed to other apps since the last command.
    /// </summary>
    public class Device
    {
        private readonly Dictionary<int, string> names = typeof(Resource.Id).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => (int)f.GetValue(null), f => f.Name);
        private readonly Dictionary<int, string> drawables = typeof(Resource.Drawable).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => (int)f.GetValue(null), f => f.Name);
        private int intentsShown = Host.StartedIntents.Count;
        private ClipData clipShown = Clip;

        private static ClipData Clip => ((ClipboardManager)Application.Context.GetSystemService(Context.ClipboardService)).PrimaryClip;

        public string Start()
        {
            Host.Launch(typeof(TicketPro));
            return Screen();
        }

        public string Execute(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var argument = words.Length > 1 ? words[1] : string.Empty;
            try
            {
                switch (words[0])
                {
                    case "tap":
                        // PerformClick runs the click listener directly, with no touch events,
                        // pressed state or touch coordinates as a user's tap would give.
                        Act(argument, view => view.PerformClick());
                        break;
                    case "type":
                        Act(argument, view =>
                        {
                            // The field is focused first, as a tap on it would do, and then its
                            // whole text is replaced at once instead of being typed key by key at
                            // the cursor.
                            view.RequestFocus();
                            ((TextView)view).Text = words.Length > 2 ? words[2] : string.Empty;
                        });
                        break;
                    case "enter":
                        Act(argument, view => ((TextView)view).OnEditorAction(ImeAction.Done));
                        break;
                    case "item":
                        var position = int.Parse(words[2]);
                        Act(argument, view =>
                        {
                            switch (view)
                            {
                                case AdapterView list:
                                    list.PerformItemClick(position);
                                    break;
                                case ViewPager pager:
                                    pager.CurrentItem = position;
                                    break;
                                case TabLayout tabs:
                                    tabs.GetTabAt(position).Select();
                                    break;
                                case ViewGroup group:
                                    Rows(group)[position].PerformClick();
                                    break;
                            }
                        });
                        break;
                    case "back":
                        Host.Act(() =>
                        {
                            var dialog = Host.Dialogs.LastOrDefault();
                            if (dialog != null)
                            {
                                dialog.OnBackPressed();
                            }
                            else
                            {
                                Host.CurrentActivity?.OnBackPressed();
                            }
                        });
                        break;
                    case "menu":
                        var id = argument == "home" ? Android.Resource.Id.Home : int.TryParse(argument, out var number) ? number : Id(argument);
                        Host.Act(() => Host.CurrentActivity.OptionsMenu.PerformIdentifierAction(id, 0));
                        break;
                    case "refresh":
                        Act(argument, view => ((SwipeRefreshLayout)view).PerformRefresh());
                        break;
                    case "finger":
                        Host.Finger(argument == "ok");
                        break;
                    case "pan":
                        var target = new LatLng(double.Parse(argument, CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
                        // The camera jumps straight to the target, with no pan gesture or
                        // animation as a user's drag would give.
                        Act("mapView", view => ((MapView)view).Map.MoveCamera(CameraUpdateFactory.NewLatLng(target)));
                        break;
                    case "marker":
                        Act("mapView", view => ((MapView)view).Map.PerformMarkerClick(((MapView)view).Map.Markers[int.Parse(argument)]));
                        break;
                    case "wait":
                        Thread.Sleep(int.Parse(argument));
                        Host.WaitIdle();
                        break;
                    case "screen":
                        break;
                    default:
                        return $"unknown command: {words[0]}";
                }
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException || e is InvalidCastException)
            {
                return $"{e.Message}\n{Screen()}";
            }

            return Screen();
        }

        /// <summary>
        /// The view with that id on the top dialog, else on the screen; it must be shown and
        /// enabled to take the user's action.
        /// </summary>
        public View Find(string name)
        {
            var id = Id(name);
            var view = Host.Dialogs.Reverse().Select(d => d.FindViewById(id)).FirstOrDefault(v => v != null)
                ?? Host.CurrentActivity?.Window.DecorView.FindViewById(id);
            return view ?? throw new ArgumentException($"{name} is not on the screen");
        }

        private void Act(string name, Action<View> action)
        {
            var view = Find(name);
            // A user's touch never reaches a hidden view, and a disabled one ignores it, while
            // Android's PerformClick runs the listener regardless, so the check is made here
            // before acting.
            if (!view.IsShown || !view.Enabled)
            {
                throw new InvalidOperationException($"{name} is {(view.IsShown ? "disabled" : "hidden")}");
            }

            Host.Act(() => action(view));
        }

        private int Id(string name)
        {
            var id = names.FirstOrDefault(n => n.Value == name).Key;
            return id != 0 ? id : throw new ArgumentException($"no view id {name}");
        }

        /// <summary>
        /// The activity and its title, every view with an id (type, text or hint, hidden,
        /// disabled), list rows, open dialogs, the menu, errors nobody caught, and a "->" line for
        /// each intent started and the clipboard set since the last screen.
        /// </summary>
        public string Screen()
        {
            Host.WaitIdle();
            var text = new StringBuilder();
            var activity = Host.CurrentActivity;
            var subtitle = (activity as Android.Support.V7.App.AppCompatActivity)?.SupportActionBar?.Subtitle;
            text.AppendLine($"== {activity?.GetType().Name} \"{activity?.Title}\"{(string.IsNullOrEmpty(subtitle) ? string.Empty : $" ({subtitle})")}");
            if (activity != null)
            {
                Write(activity.Window.DecorView, text, "  ");
                var items = activity.OptionsMenu;
                for (var i = 0; items != null && i < items.Size(); i++)
                {
                    var item = items.GetItem(i);
                    text.AppendLine($"  menu {(names.TryGetValue(item.ItemId, out var name) ? name : item.ItemId.ToString())} \"{item.Title}\"{(item.IsVisible ? string.Empty : " hidden")}");
                }
            }

            foreach (var dialog in Host.Dialogs)
            {
                text.AppendLine("-- dialog");
                Write(dialog.Window.DecorView, text, "  ");
            }

            if (Android.Support.V4.Hardware.Fingerprint.FingerprintManagerCompat.IsWaiting)
            {
                text.AppendLine("-- fingerprint: touch the sensor (finger ok | finger fail)");
            }

            foreach (var error in Host.Errors)
            {
                text.AppendLine($"!! {error.GetType().Name}: {error.Message}");
            }

            foreach (var intent in Host.StartedIntents.Skip(intentsShown))
            {
                intentsShown++;
                text.AppendLine($"-> {(intent.Action == Intent.ActionChooser ? intent.Extras[Intent.ExtraIntent] : intent)}");
            }

            if (Clip != clipShown)
            {
                clipShown = Clip;
                text.AppendLine($"-> clipboard \"{clipShown?.Text}\"");
            }

            return text.ToString();
        }

        private void Write(View view, StringBuilder text, string indent)
        {
            if (names.TryGetValue(view.Id, out var name))
            {
                var state = view.IsShown ? (view.Enabled ? string.Empty : " disabled") : " hidden";
                var content = view switch
                {
                    TextView t when t.Text.Length > 0 => $" \"{t.Text}\"",
                    TextView t when !string.IsNullOrEmpty(t.Hint) => $" hint \"{t.Hint}\"",
                    WebView w => $" {w.Url} \"{w.PageText}\"",
                    MapView m => Map(m.Map),
                    TabLayout tabs => " " + string.Join(" | ", Enumerable.Range(0, tabs.TabCount).Select(i => (i == tabs.SelectedTabPosition ? "*" : string.Empty) + tabs.GetTabAt(i).Text)),
                    _ => string.Empty
                };
                text.AppendLine($"{indent}{name} {view.GetType().Name}{content}{state}");
            }

            if (view is ListView list)
            {
                for (var i = 0; list.IsShown && i < list.ChildCount; i++)
                {
                    var row = new List<string>();
                    Texts(list.GetChildAt(i), row);
                    text.AppendLine($"{indent}  [{i}] {string.Join(" | ", row)}");
                }
            }
            else if (view is ViewPager pager)
            {
                if (pager.CurrentPage != null)
                {
                    Write(pager.CurrentPage, text, indent + "  ");
                }
            }
            else if (view is ViewGroup rows && name != null && view.IsShown && !HasId(view))
            {
                var i = 0;
                foreach (var row in Rows(rows))
                {
                    var texts = new List<string>();
                    Texts(row, texts, drawables);
                    text.AppendLine($"{indent}  [{i++}] {string.Join(" | ", texts)}");
                }
            }
            else if (view is ViewGroup group && (view.IsShown || view.Parent == null))
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    Write(group.GetChildAt(i), text, indent);
                }
            }
        }

        /// <summary>
        /// The camera's centre and zoom, the markers, and the end of a route line.
        /// </summary>
        private static string Map(GoogleMap map)
        {
            string Point(LatLng point) => string.Format(CultureInfo.InvariantCulture, "{0:0.####},{1:0.####}", point.Latitude, point.Longitude);
            var route = map.Polylines.LastOrDefault();
            return $" {Point(map.CameraPosition.Target)} zoom {map.CameraPosition.Zoom.ToString(CultureInfo.InvariantCulture)} | {map.Markers.Count} markers{(route == null ? string.Empty : $" | route to {Point(route.Points.Last())}")}";
        }

        /// <summary>
        /// Whether a view below this one has an id.
        /// </summary>
        private bool HasId(View view)
        {
            for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
            {
                if (names.ContainsKey(group.GetChildAt(i).Id) || HasId(group.GetChildAt(i)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The rows a view group built in code holds (reason lists, filter tags): the children of
        /// the first group below it with more than one child, or of its last group.
        /// </summary>
        private static List<View> Rows(ViewGroup group)
        {
            while (group.ChildCount == 1 && group.GetChildAt(0) is ViewGroup single)
            {
                group = single;
            }

            return Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt).ToList();
        }

        /// <summary>
        /// The texts shown in a row, and with icons given, the names of its images (an option's
        /// radio button, a star), " dim" when drawn at alpha below 1.
        /// </summary>
        private static void Texts(View view, List<string> row, Dictionary<int, string> icons = null)
        {
            if (view is TextView t && t.IsShown && t.Text.Length > 0)
            {
                row.Add(t.Text);
            }

            if (icons != null && (view as ImageView)?.Drawable is Android.Graphics.Drawables.BitmapDrawable image && icons.TryGetValue(image.ResourceId, out var icon))
            {
                row.Add(view.Alpha < 1 ? icon + " dim" : icon);
            }

            for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
            {
                Texts(group.GetChildAt(i), row, icons);
            }
        }
    }
}

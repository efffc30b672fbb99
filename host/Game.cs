using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Installers;
using NORLAVEX.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

namespace NORLAVEX.Host
{
    /// <summary>
    /// The player's part: starts the project context and the first scene, runs frames in real time,
    /// and turns input lines into touches the way the touch screen would.
    /// </summary>
    public static class Game
    {
        private const float FrameTime = 1f / 30f;

        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static double _lastFrame;

        public static void Start(string firstScene = "Preloader")
        {
            SceneManager.SceneBuilder = SceneTable.Build;
            ProjectContext.Instance.Run(ProjectInstaller.Install);
            _lastFrame = Clock.Elapsed.TotalSeconds;
            SceneManager.LoadScene(firstScene);
        }

        /// <summary>
        /// Destroys every object, the project context included, so a new Start begins from nothing.
        /// </summary>
        public static void Stop()
        {
            foreach (var root in Player.RootGameObjects)
            {
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>
        /// Runs one frame with the real time passed since the last one, waiting out the rest of a
        /// thirtieth of a second first.
        /// </summary>
        public static void Frame()
        {
            var wait = _lastFrame + FrameTime - Clock.Elapsed.TotalSeconds;
            if (wait > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            }

            var now = Clock.Elapsed.TotalSeconds;
            Player.Frame((float) (now - _lastFrame));
            _lastFrame = now;
        }

        public static void Wait(double seconds)
        {
            RunUntil(() => false, seconds);
        }

        /// <summary>
        /// Runs frames until the condition holds or the time is up; tells which came first.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, double seconds)
        {
            var end = Clock.Elapsed.TotalSeconds + seconds;
            while (!condition())
            {
                if (Clock.Elapsed.TotalSeconds >= end)
                {
                    return false;
                }

                Frame();
            }

            return true;
        }

        /// <summary>
        /// One input line: click, type, drag, tap (a touch at a screen point), key, load (a scene by name, as
        /// a developer opens a test scene), wait, screen, pause or resume (the app goes to the background and
        /// comes back). Returns what the line printed.
        /// </summary>
        public static string Execute(string line)
        {
            var parts = line.Trim().Split(new[] {' '}, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return string.Empty;
            }

            var argument = parts.Length > 1 ? parts[1] : string.Empty;
            switch (parts[0])
            {
                case "click":
                    return Click(argument);
                case "type":
                    return Type(argument);
                case "drag":
                    return Drag(argument);
                case "tap":
                    var point = argument.Split(' ');
                    Player.Tap(new Vector2(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture)));
                    return string.Empty;
                case "key":
                    Player.PressKey((KeyCode) Enum.Parse(typeof(KeyCode), argument, true));
                    return string.Empty;
                case "load":
                    SceneManager.LoadScene(argument);
                    return string.Empty;
                case "wait":
                    Wait(double.Parse(argument, CultureInfo.InvariantCulture));
                    return string.Empty;
                case "screen":
                    return Screen();
                case "pause":
                case "resume":
                    Player.ApplicationPause(parts[0] == "pause");
                    return string.Empty;
                default:
                    return "unknown command: " + parts[0];
            }
        }

        /// <summary>
        /// Finds an active object by name or by the end of its path; a window's full type name may be
        /// given by its short name, and a clone's "(Clone)" is ignored. When several match, the newest
        /// wins, as it is drawn on top; NAME#N takes the N-th of them, as screen numbers them.
        /// </summary>
        public static GameObject Find(string name)
        {
            var index = name.LastIndexOf('#');
            var found = Matches(index < 0 ? name : name.Substring(0, index), ActivePaths());
            return index < 0 ? found.LastOrDefault() : found.ElementAtOrDefault(int.Parse(name.Substring(index + 1)) - 1);
        }

        private static List<GameObject> Matches(string name, List<KeyValuePair<GameObject, string[]>> among)
        {
            var wanted = name.Trim('/').Split('/');
            return among.Where(o => EndsWith(o.Value, wanted)).Select(o => o.Key).ToList();
        }

        /// <summary>
        /// Whether a path ends in the wanted names, the last compared first; a full type name stands for its short one.
        /// </summary>
        private static bool EndsWith(string[] path, string[] wanted)
        {
            if (path.Length < wanted.Length)
            {
                return false;
            }

            for (var i = 1; i <= wanted.Length; i++)
            {
                var have = path[path.Length - i];
                var want = wanted[wanted.Length - i];
                if (have != want && !(have.Length > want.Length && have[have.Length - want.Length - 1] == '.' && have.EndsWith(want, StringComparison.Ordinal)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The active objects, each with the names of its path, read once for all the lookups of a screen.
        /// </summary>
        private static List<KeyValuePair<GameObject, string[]>> ActivePaths()
        {
            return Active().Select(o => new KeyValuePair<GameObject, string[]>(o, Path(o).Split('/'))).ToList();
        }

        public static string Click(string name)
        {
            var target = Find(name);
            return target == null ? "not found: " + name : Click(target);
        }

        public static string Click(GameObject target)
        {
            var eventData = new PointerEventData(EventSystem.current) {position = target.transform.position};
            ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerClickHandler);
            return "clicked " + Path(target);
        }

        private static string Type(string argument)
        {
            var parts = argument.Split(new[] {' '}, 2);
            var target = Find(parts[0]);
            var input = target == null ? null : target.GetComponent<TMP_InputField>();
            if (input == null)
            {
                return "no input field: " + parts[0];
            }

            input.text = parts.Length > 1 ? parts[1] : string.Empty;
            return "typed into " + Path(target);
        }

        private static string Drag(string argument)
        {
            var parts = argument.Split(' ');
            var target = Find(parts[0]);
            if (target == null)
            {
                return "not found: " + parts[0];
            }

            var delta = new Vector2(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
            var start = (Vector2) target.transform.position;
            var eventData = new PointerEventData(EventSystem.current) {position = start, pressPosition = start, dragging = true};
            ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.beginDragHandler);
            eventData.delta = delta;
            eventData.position = start + delta;
            ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.dragHandler);
            if (parts.Length > 3)
            {
                // The finger stays on the screen that long before it lifts.
                Wait(double.Parse(parts[3], CultureInfo.InvariantCulture));
            }

            ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.endDragHandler);
            ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerUpHandler);
            return "dragged " + Path(target);
        }

        /// <summary>
        /// The open windows, each with its layer, and under it the texts and buttons it shows; then the other
        /// views on a layer, the HUD elements put on a view manager's canvas outside the windows (with the
        /// markers a map shows, at the places (x, z) they mark), the labelled objects of the world, and the
        /// character a character view shows.
        /// </summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            var active = ActivePaths();
            foreach (var window in active.Select(o => o.Key.GetComponent<WindowPresenter>()).Where(w => w != null))
            {
                text.AppendLine((window.Layer == null ? "-" : window.Layer.name) + ": " + window.GetType().Name);
                var children = new List<GameObject>();
                Collect(window.transform, children);
                foreach (var child in children.Skip(1))
                {
                    var label = Label(child);
                    var button = child.GetComponent<Button>();
                    if (label != null)
                    {
                        text.AppendLine(Line(child, window.transform, ": \"" + label + "\"", active));
                    }
                    else if (button != null)
                    {
                        text.AppendLine(Line(child, window.transform, " [button" + (button.interactable ? "]" : ", disabled]"), active));
                    }
                }
            }

            // Views put on a layer beside the windows (the tutorial's pointer, dialogs and info panel),
            // with the parts of them that show.
            foreach (var view in active.Select(o => o.Key.GetComponent<ViewPresenter>()).Where(v => v != null && !(v is WindowPresenter) &&
                v.transform.parent != null && v.transform.parent.GetComponent<ViewLayer>() != null))
            {
                text.AppendLine(view.transform.parent.name + ": " + view.GetType().Name);
                var children = new List<GameObject>();
                Collect(view.transform, children);
                foreach (var child in children.Skip(1))
                {
                    var label = Label(child);
                    text.AppendLine(Line(child, view.transform, label == null ? string.Empty : ": \"" + label + "\"", active));
                }
            }

            foreach (var canvas in active.Select(o => o.Key.GetComponent<ViewManager>()).Where(m => m != null && m.CurrentCanvas != null).Select(m => m.CurrentCanvas.transform))
            {
                for (var i = 0; i < canvas.childCount; i++)
                {
                    var element = canvas.GetChild(i);
                    var labels = new List<GameObject>();
                    Collect(element, labels);
                    labels.RemoveAll(o => !HasText(o) && o.GetComponent<Button>() == null && !o.name.Replace("(Clone)", string.Empty).EndsWith("Marker"));
                    if (labels.Count > 0 && element.GetComponentInChildren<WindowPresenter>() == null)
                    {
                        text.AppendLine("hud: " + element.name.Replace("(Clone)", string.Empty));
                        labels.ForEach(o => text.AppendLine(Line(o, element, HasText(o)
                            ? ": \"" + Label(o) + "\""
                            : o.GetComponent<Button>() != null ? " [button" + (o.GetComponent<Button>().interactable ? "]" : ", disabled]")
                            : string.Format(CultureInfo.InvariantCulture, " ({0:F1}, {1:F1})", o.transform.localPosition.x, o.transform.localPosition.y), active)));
                    }
                }
            }

            // The world the camera shows: each thing standing in it (an item lying on the ground) and each
            // object that carries labels (a unit's name plate and health bar), at its place on the ground
            // (x, z), with the labels that show text, the markers that show (a target's) and the pictures shown
            // (a unit's emoji, by its sprite's name).
            foreach (var root in Player.RootGameObjects.Where(o => o.activeInHierarchy && o.GetComponentInChildren<ViewManager>() == null))
            {
                var labels = new List<GameObject>();
                Collect(root.transform, labels);
                labels.RemoveAll(o => string.IsNullOrEmpty(Label(o)) && !o.name.EndsWith("Marker") && Picture(o) == null);
                if (labels.Any(o => !o.name.EndsWith("Marker")) || root.GetComponent<Collider>() != null)
                {
                    var position = root.transform.position;
                    text.AppendLine("world: " + root.name.Replace("(Clone)", string.Empty)
                                    + string.Format(CultureInfo.InvariantCulture, " ({0:F1}, {1:F1})", position.x, position.z));
                    labels.ForEach(o => text.AppendLine("  " + Path(o, root.transform) + (HasText(o) ? ": \"" + Label(o) + "\""
                        : Picture(o) != null ? ": " + Picture(o) : string.Empty)));
                }
            }

            // The character a character view shows (the lobby's), with the outfit each of its slots wears.
            foreach (var character in active.Select(o => o.Key.GetComponent<CharacterPresenter>()).Where(c => c != null &&
                c.CharacterConstructorController.Constructor != null && c.CharacterConstructorController.Constructor.gameObject.activeInHierarchy))
            {
                text.AppendLine("character: " + character.GetType().Name);
                foreach (var slot in character.CharacterConstructorController.Constructor.OutfitSlots.Values)
                {
                    text.AppendLine("  " + slot.Name + ": " + (slot.WearedOutfit ? slot.WearedOutfit.assetName : "-"));
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// A line of the screen: the object's path below top and what it shows, ending in " #N" when the
        /// path finds several objects, this being the N-th.
        /// </summary>
        private static string Line(GameObject gameObject, Transform top, string shows, List<KeyValuePair<GameObject, string[]>> active)
        {
            var path = Path(gameObject, top);
            var found = Matches(path, active);
            return "  " + path + shows + (found.Count > 1 ? " #" + (found.IndexOf(gameObject) + 1) : string.Empty);
        }

        /// <summary>
        /// The text an object shows, null when it has none.
        /// </summary>
        private static string Label(GameObject gameObject)
        {
            return gameObject.GetComponent<TMP_Text>()?.text ?? gameObject.GetComponent<Text>()?.text;
        }

        private static string Picture(GameObject gameObject)
        {
            return gameObject.GetComponent<Image>()?.sprite?.name;
        }

        private static bool HasText(GameObject gameObject)
        {
            return gameObject.GetComponent<TMP_Text>() != null || gameObject.GetComponent<Text>() != null;
        }

        private static IEnumerable<GameObject> Active()
        {
            var found = new List<GameObject>();
            foreach (var root in Player.RootGameObjects)
            {
                Collect(root.transform, found);
            }

            return found;
        }

        private static void Collect(Transform transform, List<GameObject> found)
        {
            if (!transform.gameObject.activeInHierarchy)
            {
                return;
            }

            found.Add(transform.gameObject);
            for (var i = 0; i < transform.childCount; i++)
            {
                Collect(transform.GetChild(i), found);
            }
        }

        private static string Path(GameObject gameObject, Transform top = null)
        {
            var names = new List<string>();
            for (var transform = gameObject.transform; transform != null && transform != top; transform = transform.parent)
            {
                names.Insert(0, transform.name.Replace("(Clone)", string.Empty));
            }

            return string.Join("/", names);
        }
    }
}

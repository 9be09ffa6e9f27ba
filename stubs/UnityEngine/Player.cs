// Stand-in for the Unity player: the scenes by build index, the frame loop (lifecycle messages,
// coroutines, InvokeRepeating, physics, rendering callbacks), and the player console that reads
// a person's taps and keys from stdin and prints the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Player
    {
        public static TextWriter Out = Console.Out;
        // Build index → scene name and the code that builds the scene, as the editor's scenes would hold it.
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        public static string SceneName { get; private set; }
        public static bool quit;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static bool building;
        internal static int frame;
        internal static AsyncOperation pending;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(int, int)> contacts = new HashSet<(int, int)>();
        static bool endPhase;
        static int lines;

        internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public int ready; }

        public static int SceneIndex(string name) { return Scenes.FindIndex(s => s.Key == name); }

        public static void LoadScene(int index)
        {
            // Old objects are marked destroyed without OnDisable or OnDestroy being sent, whereas
            // Unity sends both to the objects of the scene it unloads.
            foreach (GameObject g in roots) Kill(g);
            roots.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); contacts.Clear();
            pending = null;
            SceneName = Scenes[index].Key;
            Out.WriteLine("Scene " + SceneName);
            building = true;
            try { Scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject g in roots.ToArray())
                if (g.activeInHierarchy) Activate(g, true);
        }

        // A prefab: an asset that gets no messages and doesn't show; its clones do.
        public static void Asset(GameObject prefab)
        {
            prefab.asset = true;
            roots.Remove(prefab);
        }

        public static void Frame()
        {
            frame++;
            GL.lines = 0;
            // A behaviour enabled during this frame gets its Start and Update from the next frame on.
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>().Where(b => b.enabled).ToList();
            StartPending(behaviours);
            foreach (MonoBehaviour b in behaviours)
                if (b.started && Alive(b)) Send(b, "Update");
            RunRoutines(false);
            foreach (Invoke i in invokes.ToArray())
            {
                if (i.owner.destroyed) invokes.Remove(i);
                else if (Time.time >= i.next)
                {
                    i.next += i.rate;
                    if (i.owner.gameObject.activeInHierarchy) Send(i.owner, i.method);
                }
            }
            // Physics moves here, after Update, coroutines and invokes, and no FixedUpdate is
            // sent; in Unity physics steps with FixedUpdate before Update.
            StepPhysics();
            foreach (Camera camera in Active<Camera>().Where(c => c.enabled).ToList())
            {
                Camera.current = camera;
                foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(Alive).ToList()) Send(b, "OnRenderObject");
            }
            Camera.current = null;
            lines = GL.lines;
            foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(Alive).ToList()) Send(b, "OnGUI");
            RunRoutines(true);
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pending != null && pending.allowSceneActivation && pending.progress >= 0.9f)
            {
                AsyncOperation done = pending;
                LoadScene(done.scene);
                done.isDone = true;
            }
            Input.touches.Clear();
            Input.keyDown = null;
        }

        // Start comes before a behaviour's first Update and before the first input it gets.
        static void StartPending(IEnumerable<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
        }

        static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Send(Component c, string method, object arg = null)
        {
            MethodInfo m;
            if (!methods.TryGetValue((c.GetType(), method), out m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(c.GetType(), method)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e); }
        }

        // As Unity does, an exception in a message is printed and the frame goes on.
        static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Out.WriteLine(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject g, bool active)
        {
            foreach (Component c in g.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.destroyed || g.activeInHierarchy != active) continue;
                if (active && !b.awoken) Wake(b);
                else if (b.enabled && b.awoken) Send(b, active ? "OnEnable" : "OnDisable");
            }
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf && g.activeInHierarchy == active) Activate(t.gameObject, active);
        }

        internal static IEnumerable<GameObject> AllActive()
        {
            return roots.ToArray().Where(g => !g.asset).SelectMany(Walk);
        }

        static IEnumerable<GameObject> Walk(GameObject g)
        {
            if (!g.activeSelf || g.destroyed) return Enumerable.Empty<GameObject>();
            return new[] { g }.Concat(g.transform.children.ToArray().SelectMany(t => Walk(t.gameObject)));
        }

        internal static IEnumerable<T> Active<T>() { return AllActive().SelectMany(g => g.components.OfType<T>().ToArray()); }

        // A path from a root; "name[i]" takes the i-th active sibling of that name.
        internal static GameObject FindPath(string path)
        {
            IEnumerable<GameObject> level = roots.Where(g => !g.asset);
            GameObject found = null;
            foreach (string part in path.Trim('/').Split('/'))
            {
                Match m = Regex.Match(part, @"^(.*?)(?:\[(\d+)\])?$");
                found = level.Where(g => g.activeSelf && !g.destroyed && g.name == m.Groups[1].Value)
                    .Skip(m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0).FirstOrDefault();
                if (found == null) return null;
                level = found.transform.children.Select(t => t.gameObject);
            }
            return found;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) { Step(new Routine { owner = owner, body = body }); }

        static void Step(Routine r)
        {
            routines.Remove(r);
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) return;
            r.wait = r.body.Current;
            r.ready = r.wait is WaitForEndOfFrame && !endPhase ? frame : frame + 1;
            routines.Add(r);
        }

        static void RunRoutines(bool end)
        {
            endPhase = end;
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (r.wait is WaitForEndOfFrame != end || r.ready > frame) continue;
                AsyncOperation op = r.wait as AsyncOperation;
                if (op != null && !op.isDone) continue;
                WWW www = r.wait as WWW;
                if (www != null) try { www.request.Wait(); } catch (AggregateException) { }
                Step(r);
            }
            endPhase = false;
        }

        static void StepPhysics()
        {
            foreach (Rigidbody2D body in Active<Rigidbody2D>().ToList())
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
            List<BoxCollider2D> boxes = Active<BoxCollider2D>().Where(b => b.enabled).ToList();
            // Only OnCollisionEnter2D is sent, to both colliders, when contact begins; Unity also
            // sends OnCollisionStay2D and OnCollisionExit2D.
            foreach (BoxCollider2D a in boxes.Where(b => b.GetComponent<Rigidbody2D>() != null))
                foreach (BoxCollider2D b in boxes.Where(b => b != a))
                    if (Contact(a, b, a.Overlaps(b)) > 0)
                    {
                        a.GetComponent<Rigidbody2D>().velocity = Vector2.zero; // no bounce: the body stops
                        a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
            List<BoxCollider> colliders = Active<BoxCollider>().ToList();
            // Only OnTriggerExit is sent, and only to the trigger; Unity also sends OnTriggerEnter
            // and OnTriggerStay, to both colliders.
            foreach (BoxCollider trigger in colliders.Where(c => c.isTrigger))
                foreach (BoxCollider other in colliders.Where(c => c != trigger))
                    if (Contact(trigger, other, trigger.Overlaps(other)) < 0) trigger.SendMessage("OnTriggerExit", other);
        }

        // Records whether a and b touch: 1 when they have just begun to, -1 when they have just parted.
        static int Contact(Component a, Component b, bool now)
        {
            var key = (RuntimeHelpers.GetHashCode(a), RuntimeHelpers.GetHashCode(b));
            return now ? (contacts.Add(key) ? 1 : 0) : (contacts.Remove(key) ? -1 : 0);
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool was = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(original, map);
                copy.name = original.name + "(Clone)";
                foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList()) Remap(c, map);
            }
            finally { building = was; }
            if (!building && copy.activeInHierarchy) Activate(copy, true);
            return copy;
        }

        static GameObject CloneTree(GameObject g, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(g.name) { tag = g.tag };
            copy.SetActive(g.activeSelf);
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localScale = g.transform.localScale;
            copy.transform.localRotation = g.transform.localRotation;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)c.Copy();
                cc.gameObject = copy;
                if (cc is Behaviour b) b.awoken = b.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform t in g.transform.children.ToArray()) CloneTree(t.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        // Points references into the original hierarchy (click targets too) at the clone.
        static void Remap(object o, Dictionary<object, object> map)
        {
            for (Type t = o.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(o, Map(f.GetValue(o), map));
        }

        static object Map(object v, Dictionary<object, object> map)
        {
            object m;
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out m)) return m;
            if (v is Object) return v;
            if (v is Delegate d)
                return d.Target != null && map.TryGetValue(d.Target, out m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Map(e, map));
                return copy;
            }
            if (v.GetType().Assembly.GetName().Name.StartsWith("System")) return v;
            object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            map[v] = clone;
            Remap(clone, map);
            return clone;
        }

        /// <summary>
        /// A destroyed component gets no OnDisable or OnDestroy here, and a destroyed GameObject
        /// gets only OnDisable; Unity sends OnDestroy as well.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Activate(g, false);
                if (g.transform.parent == null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
                Kill(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children) Kill(t.gameObject);
        }

        // The console: the first line runs before the first frame; each line runs, then one frame runs.
        public static void Run(TextReader input)
        {
            string line;
            while (!quit && (line = input.ReadLine()) != null)
            {
                Command(line);
                if (!quit) Frame();
            }
        }

        public static void Command(string line)
        {
            Match m = Regex.Match(line.Trim(), "^(\\S+)\\s*(\"[^\"]*\"|\\S*)\\s*(.*)$");
            string command = m.Groups[1].Value, arg = m.Groups[2].Value.Trim('"'), rest = m.Groups[3].Value;
            string[] numbers = (arg + " " + rest).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (command == "click" || command == "type" || command == "send") StartPending(Active<MonoBehaviour>());
                switch (command)
                {
                    case "click": Target(arg)?.SendMessage("OnClick"); break;
                    case "type": Target(arg)?.SendMessage("Insert", rest); break;
                    case "send": Target(arg)?.SendMessage(rest); break;
                    case "move":
                        Transform t = Target(arg)?.transform;
                        if (t != null) t.position = new Vector3(float.Parse(numbers[numbers.Length - 2]), float.Parse(numbers[numbers.Length - 1]), t.position.z);
                        break;
                    case "touch": Input.touches.Add(new Touch { position = new Vector2(float.Parse(numbers[0]), float.Parse(numbers[1])) }); break;
                    case "key": Input.keyDown = Enum.Parse<KeyCode>(arg); break;
                    case "net": Application.internetReachability = Enum.Parse<NetworkReachability>(arg); break;
                    case "gps": Input.location.lastData = new LocationInfo { latitude = float.Parse(numbers[0]), longitude = float.Parse(numbers[1]) }; break;
                    case "pause":
                    case "resume":
                        foreach (MonoBehaviour b in Active<MonoBehaviour>().ToList()) Send(b, "OnApplicationPause", command == "pause");
                        break;
                    case "frames":
                        for (int i = int.Parse(arg); i > 0 && !quit; i--) Frame();
                        break;
                    case "screen": PrintScreen(); break;
                    case "": break;
                    default: Out.WriteLine("unknown command: " + command); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Out.WriteLine("bad command: " + line);
            }
        }

        static GameObject Target(string path)
        {
            GameObject g = FindPath(path);
            if (g == null) Out.WriteLine("no active object " + path);
            return g;
        }

        static void PrintScreen()
        {
            Out.WriteLine("== " + SceneName);
            foreach (GameObject g in AllActive())
            {
                List<string> shown = g.components.Select(Describe).Where(d => d != null).ToList();
                if (g.transform.moved) shown.Add("pos " + g.transform.position);
                if (g.transform.localRotation.eulerAngles != Vector3.zero) shown.Add("rot " + g.transform.localRotation.eulerAngles);
                if (g.transform.localScale != Vector3.one) shown.Add("scale " + g.transform.localScale);
                string path = g.name;
                for (Transform p = g.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
                Out.WriteLine(path + (shown.Count > 0 ? "  " + string.Join(" | ", shown) : ""));
            }
            Out.WriteLine("GL lines " + lines);
        }

        static string Describe(Component c)
        {
            if (c is Camera cam) return cam.enabled ? "Camera rect " + cam.rect + " fov " + cam.fieldOfView.ToString("0.0") : null;
            if (c is Renderer r) return r.enabled ? c.GetType().Name + " [" + string.Join(", ", r.materials.Select(x => x?.name)) + "]" : null;
            if (c is Animator a)
                return "Animator state " + a.GetCurrentAnimatorStateInfo(0).state + " bools [" + string.Join(", ", a.bools) + "]";
            string type = c.GetType().Name;
            if (!type.StartsWith("UI") || !((Behaviour)c).enabled) return null;
            foreach (string member in new[] { "text", "spriteName", "mainTexture", "value", "depth" })
            {
                object v = c.GetType().GetProperty(member)?.GetValue(c) ?? c.GetType().GetField(member)?.GetValue(c);
                if (v != null) return type + " " + (v is string s ? "\"" + s.Replace("\n", "\\n") + "\"" : v);
            }
            return type;
        }
    }
}

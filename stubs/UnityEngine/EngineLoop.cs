// The engine stand-in's frame loop, which the host drives: life-cycle messages, coroutines, Invoke, trigger and contact messages, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class InvokeEntry
        {
            public Behaviour Owner;
            public string Method;
            public float At;
            public float Rate;
        }

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Collider> _colliders = new List<Collider>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();
        private static string _sceneToLoad;

        internal static bool LoadingAssets;

        // Host side: lays out the roots of the named scene; called by each scene load.
        public static Action<string> SceneLayout;

        // Host side: the length of one frame in Run.
        public static float FrameTime = 1f / 30f;

        public static bool QuitRequested { get; internal set; }

        // Host side: destroys the scene, as quitting does, and clears the clock, input, loaded assets and the PlayerPrefs held in memory.
        public static void Reset()
        {
            foreach (GameObject go in _objects.Where(o => o.transform.parentValue == null).ToList()) DestroyNow(go);
            _objects.Clear();
            _behaviours.Clear();
            _colliders.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroyQueue.Clear();
            _contacts.Clear();
            _sceneToLoad = null;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            FrameTime = 1f / 30f;
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.Reload();
            Resources.ClearCache();
            RenderSettings.ambientIntensity = 1f;
            Application.loadedLevelName = "";
            QuitRequested = false;
        }

        // Host side: loads a scene now, as the engine does at start-up.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in _objects.Where(o => o.transform.parentValue == null && !o.keepOnLoad).ToList()) DestroyNow(go);
            Application.loadedLevelName = name;
            SceneLayout?.Invoke(name);
        }

        public static void Run(float seconds)
        {
            float left = seconds;
            while (left > 1e-6f)
            {
                float dt = Math.Min(FrameTime, left);
                Step(dt);
                left -= dt;
            }
        }

        public static void Step(float seconds)
        {
            Time.frameCount++;
            // Unlike Unity, the step is not capped by a maximum delta time, so a long step passes
            // whole into Time.deltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
            // FixedUpdate runs exactly once per step with the frame's delta. Unity instead runs it
            // on its own fixed timestep, zero or several times per frame.
            CallAll("FixedUpdate");
            Rigidbody.Simulate(Time.deltaTime);
            UpdateContacts();
            CallAll("Update");
            RunCoroutines(false);
            RunInvokes();
            CallAll("LateUpdate");
            CallAll("OnGUI");
            RunCoroutines(true);
            foreach (var entry in _destroyQueue.Where(e => e.Value <= Time.time).ToList())
            {
                _destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
            if (_sceneToLoad != null)
            {
                string scene = _sceneToLoad;
                _sceneToLoad = null;
                LoadScene(scene);
            }
            Input.EndFrame();
        }

        internal static void RequestSceneLoad(string name)
        {
            _sceneToLoad = name;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return _objects.ToArray();
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) yield return go;
                foreach (Component c in go.components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
                }
            }
        }

        internal static IEnumerable<Collider> ActiveColliders()
        {
            return _colliders.Where(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
        }

        internal static void AddToScene(GameObject root)
        {
            var added = new List<GameObject>();
            MarkInScene(root, added);
            foreach (GameObject go in added)
            {
                foreach (Component c in go.components.ToArray()) Register(c);
            }
            foreach (GameObject go in added)
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Refresh(mb);
            }
        }

        private static void MarkInScene(GameObject go, List<GameObject> added)
        {
            if (go.inScene) return;
            go.inScene = true;
            _objects.Add(go);
            added.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) MarkInScene(child.gameObject, added);
        }

        private static void Register(Component c)
        {
            if (c is MonoBehaviour mb) _behaviours.Add(mb);
            if (c is Collider col) _colliders.Add(col);
        }

        internal static void ComponentAdded(Component c)
        {
            Register(c);
            if (c is MonoBehaviour mb) Refresh(mb);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (!go.inScene) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Refresh(mb);
            foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        // Sends Awake, OnEnable and OnDisable as the behaviour's active state now asks; an inactive object's coroutines stop.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.inScene) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
                active = mb.gameObject.activeInHierarchy;
            }
            bool enabled = active && mb.enabled && !mb.destroyed;
            if (enabled && !mb.onEnableCalled)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable", null);
            }
            else if (!enabled && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable", null);
            }
            if (!active) StopCoroutines(mb, null);
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.transform.AttachTo(null);
                _objects.Remove(go);
                go.inScene = false;
                go.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Call(mb, "OnDisable", null);
                }
                if (mb.awoken) Call(mb, "OnDestroy", null);
                StopCoroutines(mb, null);
                _invokes.RemoveAll(i => i.Owner == mb);
                _behaviours.Remove(mb);
            }
            if (c is Collider col) _colliders.Remove(col);
            c.destroyed = true;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            _methods[(type, name)] = m;
            return m;
        }

        private static void Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void CallMessage(MonoBehaviour mb, string name, object arg)
        {
            Call(mb, name, arg);
        }

        private static void CallAll(string name)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, name, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            c.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            _coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in _coroutines)
            {
                if (c.owner == owner && (routine == null || c.routine == routine)) c.stopped = true;
            }
        }

        private static void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.waitingFor = null;
            while (!c.stopped && !c.owner.destroyed)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) break;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingFor = top.Current;
                if (top.Current is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
                return;
            }
            c.done = true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.stopped || c.owner.destroyed)
                {
                    c.done = true;
                    continue;
                }
                bool later = c.lastFrame != Time.frameCount;
                bool ready;
                switch (c.waitingFor)
                {
                    case WaitForEndOfFrame _:
                        ready = endOfFrame;
                        break;
                    case WaitForSeconds _:
                        ready = !endOfFrame && later && Time.time >= c.resumeAt;
                        break;
                    case Coroutine other:
                        ready = !endOfFrame && later && other.done;
                        break;
                    default:
                        ready = !endOfFrame && later;
                        break;
                }
                if (ready) Advance(c);
            }
            _coroutines.RemoveAll(c => c.done);
        }

        // A clip or state starts: the events of the one that played before are dropped, and its own are due from now.
        internal static void PlayEvents(Behaviour animation, string clip, AnimationEvent[] events)
        {
            CancelInvoke(animation, null);
            foreach (AnimationEvent e in events ?? new AnimationEvent[0])
            {
                // Each matching event is queued once, at its time from now. Unity fires events
                // again on every loop of a looping clip and follows the playback speed, which this
                // ignores.
                if (e.clip == clip) AddInvoke(animation, e.functionName, e.time, -1f);
            }
        }

        internal static void AddInvoke(Behaviour owner, string method, float time, float rate)
        {
            _invokes.Add(new InvokeEntry { Owner = owner, Method = method, At = Time.time + time, Rate = rate });
        }

        internal static void CancelInvoke(Behaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return _invokes.Any(i => i.Owner == owner && i.Method == method);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in _invokes.ToArray())
            {
                if (entry.At > Time.time || !_invokes.Contains(entry)) continue;
                if (entry.Rate < 0f) _invokes.Remove(entry);
                else entry.At = Math.Max(entry.At + entry.Rate, Time.time + 1e-4f);
                if (entry.Owner.destroyed) continue;
                if (entry.Owner is MonoBehaviour mb) Call(mb, entry.Method, null);
                else if (entry.Owner.isActiveAndEnabled) entry.Owner.gameObject.SendMessage(entry.Method);
            }
        }

        // A pair touches when a collider that moves with a Rigidbody or CharacterController overlaps another: triggers get OnTrigger*, solid pairs OnCollisionEnter.
        private static void UpdateContacts()
        {
            var now = new HashSet<(Collider, Collider)>();
            Collider[] all = ActiveColliders().ToArray();
            foreach (Collider a in all)
            {
                Component body = Body(a);
                if (body == null) continue;
                // Overlap is judged on axis-aligned bounds only. Unity tests the real collider
                // shapes, so rotated or round colliders can touch here and not in the engine.
                Bounds ab = a.bounds;
                foreach (Collider b in all)
                {
                    if (a == b || Body(b) == body || !ab.Intersects(b.bounds)) continue;
                    if (!a.isTrigger && !b.isTrigger && !(body is Rigidbody rb && !rb.isKinematic)) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    now.Add(key);
                }
            }
            foreach (var pair in now)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                // Solid pairs only ever get OnCollisionEnter. Unlike Unity, no OnCollisionStay or
                // OnCollisionExit is ever sent.
                if (!_contacts.Contains(pair)) SendContact(pair, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                else if (trigger) SendContact(pair, "OnTriggerStay");
            }
            foreach (var pair in _contacts)
            {
                if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)) SendContact(pair, "OnTriggerExit");
            }
            _contacts = now;
        }

        private static Component Body(Collider c)
        {
            return (Component)c.GetComponentInParent<Rigidbody>() ?? c.GetComponentInParent<CharacterController>();
        }

        private static void SendContact((Collider, Collider) pair, string message)
        {
            Send(pair.Item1, pair.Item2, message);
            Send(pair.Item2, pair.Item1, message);
        }

        private static void Send(Collider self, Collider other, string message)
        {
            if (self.destroyed || other.destroyed) return;
            object arg = other;
            if (message == "OnCollisionEnter")
            {
                // The contact is a single point: the clamp of this collider's bounds centre into
                // the other's box. Its normal points back toward the centre. Unity reports the
                // real contact points.
                Vector3 center = self.bounds.center;
                Bounds ob = other.bounds;
                Vector3 point = Vector3.Min(Vector3.Max(center, ob.min), ob.max);
                arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, normal = (center - point).normalized } } };
            }
            var targets = new List<GameObject> { self.gameObject };
            GameObject bodyObject = Body(self)?.gameObject;
            if (bodyObject != null && bodyObject != self.gameObject) targets.Add(bodyObject);
            foreach (GameObject go in targets) go.SendMessage(message, arg);
        }
    }
}

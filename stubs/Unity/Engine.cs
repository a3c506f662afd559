// Stand-in for the Unity engine (runtime): the frame loop, life cycle, Invoke, coroutines, scenes and blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float waitUntil;
		internal bool done;
		internal bool Contains(IEnumerator e) { return stack.Contains(e); }
	}

	/// <summary>
	/// The host's side of the engine: the Player calls Frame to run one frame. Time.time advances by
	/// a fixed step each frame so that runs repeat; each frame also sleeps a little wall time
	/// (GAME_FRAME_MS, default 5) so that the game server's replies arrive between frames.
	/// </summary>
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float time; public float repeat; }
		internal class Life { public bool awoken, started, enabledNow; }

		public const float Step = 0.05f;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Component, Life> lives = new Dictionary<Component, Life>();
		static readonly List<Action> posted = new List<Action>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static readonly int frameSleep = int.TryParse(Environment.GetEnvironmentVariable("GAME_FRAME_MS"), out int ms) ? ms : 5;

		/// <summary>Runs an action at the start of the next frame on the main thread (native callbacks).</summary>
		public static void Post(Action action) { lock (posted) posted.Add(action); }

		internal static IEnumerable<GameObject> AllInWorld()
		{
			var stack = new Stack<Transform>(roots.Where(r => !r.destroyed).Select(r => r.transform).Reverse());
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			if (frameSleep > 0) Thread.Sleep(frameSleep);
			WWW.WaitPending();
			Time.time += Step;
			Time.deltaTime = Step;
			Action[] actions;
			lock (posted) { actions = posted.ToArray(); posted.Clear(); }
			foreach (Action a in actions) Guard(a);
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live) if (IsActive(b) && !lives[b].started) { lives[b].started = true; Call(b, "Start", null, false); }
			foreach (MonoBehaviour b in Behaviours()) if (IsActive(b) && lives[b].started) Call(b, "Update", null, false);
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToList())
			{
				if (!i.target) { invokes.Remove(i); continue; }
				if (i.repeat >= 0f) i.time += Math.Max(i.repeat, Step); else invokes.Remove(i);
				Call(i.target, i.method, null, false);
			}
			foreach (Coroutine c in coroutines.ToList()) if (c.waitFor is not WaitForEndOfFrame && Ready(c)) Resume(c);
			foreach (MonoBehaviour b in Behaviours()) if (IsActive(b) && lives[b].started) Call(b, "LateUpdate", null, false);
			foreach (Coroutine c in coroutines.ToList()) if (c.waitFor is WaitForEndOfFrame) Resume(c);
			foreach (var d in doomed.ToList()) if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
			if (pendingScene != null) LoadSceneNow();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return AllInWorld().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => lives.ContainsKey(b)).ToList();
		}

		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException; Debug.LogException(e); }
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}

		/// <summary>Calls a message method by name as Unity does; a returned IEnumerator runs as a coroutine.</summary>
		internal static bool Call(Component target, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			Guard(() =>
			{
				object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { withArg ? arg : null });
				if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
			});
			return true;
		}

		internal static bool IsActive(Component c) { return c is Behaviour b ? b.enabled && c.gameObject.activeInHierarchy : c.gameObject.activeInHierarchy; }

		internal static List<Behaviour> ActiveBehaviours(GameObject go)
		{
			return go.GetComponentsInChildren<Behaviour>(true).Where(b => lives.TryGetValue(b, out Life l) && l.enabledNow).ToList();
		}

		/// <summary>After a change of active state: Awake what wakes, OnEnable / OnDisable what changed.</summary>
		internal static void ActivationChanged(GameObject go, List<Behaviour> before)
		{
			if (!go.inWorld) return;
			foreach (Component c in go.GetComponentsInChildren<Component>(true))
				if (c.gameObject.activeInHierarchy && lives.TryGetValue(c, out Life l) && !l.awoken) { l.awoken = true; Call(c, "Awake", null, false); }
			foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
			{
				if (!lives.TryGetValue(b, out Life l)) continue;
				bool now = IsActive(b);
				if (now && !l.enabledNow) { l.enabledNow = true; Call(b, "OnEnable", null, false); }
				else if (!now && l.enabledNow) { l.enabledNow = false; Call(b, "OnDisable", null, false); }
			}
			if (!go.activeInHierarchy) coroutines.RemoveAll(c => !c.owner || c.owner.transform.IsChildOf(go.transform));
		}

		internal static void EnabledChanged(Behaviour b, bool was)
		{
			if (!lives.TryGetValue(b, out Life l)) return;
			bool now = IsActive(b);
			if (now == was) return;
			l.enabledNow = now;
			Call(b, now ? "OnEnable" : "OnDisable", null, false);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (go.placeholder) { if (Serialized != null) Serialized(c); FillPlaceholders(c, go); }
			Register(c);
			return c;
		}

		static void Register(Component c)
		{
			lives[c] = new Life();
			if (c.gameObject.inWorld && c.gameObject.activeInHierarchy)
			{
				lives[c].awoken = true;
				Call(c, "Awake", null, false);
				if (c is Behaviour b && IsActive(b)) { lives[c].enabledNow = true; Call(c, "OnEnable", null, false); }
			}
		}

		/// <summary>The host's scene content: sets a placeholder component's serialized fields before its Awake, as a scene file would.</summary>
		public static Action<Component> Serialized;

		/// <summary>The host's bundle content: the prefabs a bundle of that name holds, as the art would.</summary>
		public static Func<string, IEnumerable<GameObject>> Bundled;

		/// <summary>A blank placeholder object, for the art, prefabs and scenes that are not here.</summary>
		internal static GameObject Placeholder(string name, Transform parent)
		{
			var go = new GameObject(name, parent == null) { placeholder = true };
			if (parent != null) { go.transform.SetParent(parent, false); }
			return go;
		}

		static readonly List<Type> filling = new List<Type>();
		/// <summary>An array of the missing art holds five, as the code indexes them (five energy colours, five buttons ...); one the code says holds fewer holds that many.</summary>
		const int ArtArray = 5;
		static readonly Dictionary<string, int> ArtArrayStated = new Dictionary<string, int> { { "PVEUiHead.hpStarArray", 3 }, { "UiPagePvpHistoryItem.skillIconLeft", 4 }, { "UiPagePvpHistoryItem.skillIconRight", 4 } };
		static readonly List<Component> owners = new List<Component>();

		/// <summary>
		/// Fills a placeholder component's empty public fields of Object types with placeholders named
		/// after the field; an array holds five elements (placeholders named field, field1 ...; values; empty strings). A type already being filled further up is not filled again:
		/// a field of that type refers back to that component, as the art's link to its owner does.
		/// </summary>
		static void FillPlaceholders(Component c, GameObject go)
		{
			if (filling.Contains(c.GetType())) return;
			filling.Add(c.GetType());
			owners.Add(c);
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray)
					{
						Type et = ft.GetElementType();
						int length = ArtArrayStated.TryGetValue(t.Name + "." + f.Name, out int stated) ? stated : ArtArray;
						Array a = Array.CreateInstance(et, Fillable(et) || et.IsValueType || et == typeof(string) ? length : 0);
						for (int i = 0; i < a.Length && !et.IsValueType; i++) a.SetValue(et == typeof(string) ? "" : Fill(et, i == 0 ? f.Name : f.Name + i, go), i);
						f.SetValue(c, a);
					}
					else if (Fillable(ft)) f.SetValue(c, Fill(ft, f.Name, go));
					else if (filling.Contains(ft)) f.SetValue(c, owners[filling.IndexOf(ft)]);
				}
			}
			filling.RemoveAt(filling.Count - 1);
			owners.RemoveAt(owners.Count - 1);
		}

		static bool Fillable(Type type) { return typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !filling.Contains(type); }

		/// <summary>Art nests each object in a container of its own (code hides or moves a field's parent): the container has no name.</summary>
		static object Fill(Type type, string name, GameObject go)
		{
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return Activator.CreateInstance(type, true);
			GameObject child = Placeholder(name, Placeholder("", go.transform).transform);
			if (type == typeof(GameObject)) return child;
			return type == typeof(Transform) ? child.transform : child.GetComponent(type);
		}

		internal static void Destroy(Object obj, float t) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is Component comp && !(obj is Transform))
			{
				Kill(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go == null) { obj.destroyed = true; return; }
			foreach (Component c in go.GetComponentsInChildren<Component>(true)) Kill(c);
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
		}

		static void Kill(Component c)
		{
			if (c.destroyed) return;
			if (lives.TryGetValue(c, out Life l))
			{
				if (l.enabledNow) Call(c, "OnDisable", null, false);
				if (l.awoken) Call(c, "OnDestroy", null, false);
				lives.Remove(c);
			}
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == c);
			coroutines.RemoveAll(x => x.owner == c);
		}

		/// <summary>Instantiate: a deep copy of the object's hierarchy, references inside it pointed at the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) { var o = (Object)Activator.CreateInstance(original.GetType(), true); o.name = original.name; return o; }
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList()) if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			foreach (var pair in map.ToList()) if (pair.Value is Component c && !(c is Transform)) Register(c);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, parent == null) { placeholder = source.placeholder, tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go; map[source.transform] = go.transform;
			foreach (Component c in source.components.Where(x => !(x is Transform)))
			{
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
						for (int i = 0; i < a.Length; i++) na.SetValue(a.GetValue(i) is Object e && map.TryGetValue(e, out Object me) ? me : a.GetValue(i), i);
						v = na;
					}
					f.SetValue(to, v);
				}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		/// <summary>Starts a coroutine; on an inactive object none is started, as Unity refuses it with an error.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = owner, method = method };
			c.stack.Push(routine);
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitFor)
			{
				case WaitForSeconds _: return Time.time >= c.waitUntil;
				case WWW w: return w.isDone;
				case Coroutine inner: return inner.done;
				default: return true;
			}
		}

		/// <summary>Runs a coroutine to its next yield.</summary>
		static void Resume(Coroutine c)
		{
			if (!coroutines.Contains(c)) return;
			c.waitFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more = false;
				try { more = e.MoveNext(); }
				catch (Exception ex) { while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException; Debug.LogException(ex); c.stack.Clear(); break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y ?? new object();
				if (y is WaitForSeconds s) c.waitUntil = Time.time + s.seconds;
				if (y is Coroutine inner && !inner.done) return;
				if (y is Coroutine) { c.waitFor = null; continue; }
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void LoadScene(string name) { pendingScene = name; }

		/// <summary>Loads a scene by name: the objects not kept are destroyed and the scene stands as one placeholder holding the component of that name.</summary>
		static void LoadSceneNow()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject root in roots.ToList()) if (!root.keepOnLoad) DestroyNow(root);
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
			GameObject scene = Placeholder(name, null);
			scene.tag = "UIRoot";
			if (type != null) scene.AddComponent(type);
			Application.loadedLevelName = name;
			foreach (GameObject root in roots.ToList()) foreach (Component c in root.GetComponentsInChildren<MonoBehaviour>()) Call(c, "OnLevelWasLoaded", 0, true);
		}

		/// <summary>The host's first scene: the named scene object (with the persistent objects given).</summary>
		public static GameObject LoadFirstScene(string name) { pendingScene = name; LoadSceneNow(); return GameObject.Find(name); }

		/// <summary>Makes a blank placeholder object in the world, as a host's scene holds one.</summary>
		public static GameObject CreatePlaceholder(string name) { return Placeholder(name, null); }

		/// <summary>Makes a blank placeholder prefab outside the world, as a host's bundle holds one.</summary>
		public static GameObject CreateAsset(string name) { return new GameObject(name, false) { placeholder = true }; }
	}
}

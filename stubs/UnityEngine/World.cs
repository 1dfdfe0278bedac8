// Stand-in for the game engine (UnityEngine): the running world: objects, the frame loop,
// coroutines, messages and level loads. EngineHost drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal sealed class Level { internal string name; internal Action build; }

		internal static readonly List<GameObject> objects = new List<GameObject>();   // not destroyed, prefabs too
		internal static readonly List<MonoBehaviour> unawake = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly Dictionary<int, Level> levels = new Dictionary<int, Level>();
		internal static int pendingLevel = -1;
		static int building;                  // > 0 while a level is built: no Awake yet
		static bool running;                  // scripts run under the engine: a new script wakes at once
		internal static int frameCount;
		internal static double time, fixedTime, unscaledTime, levelLoadTime;
		internal static float deltaTime;
		internal static bool inFixedStep;

		internal static void Clear()
		{
			foreach (var go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear(); unawake.Clear(); unstarted.Clear(); routines.Clear(); pendingDestroy.Clear();
			levels.Clear(); Physics.contacts.Clear();
			pendingLevel = -1; building = 0; running = false;
			frameCount = 0; time = fixedTime = unscaledTime = levelLoadTime = 0; deltaTime = 0;
		}

		// The objects of the running levels: no prefabs.
		internal static List<GameObject> Live()
		{
			var list = new List<GameObject>();
			foreach (var go in objects) if (!go.prefab) list.Add(go);
			return list;
		}

		// The scripts of active objects of the running levels, in order.
		static List<MonoBehaviour> Scripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects)
				if (go.active && !go.prefab) foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		internal static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.active && mb.started; }

		#region Awake and Start

		internal static void Added(MonoBehaviour mb)
		{
			if (mb.go.prefab) return;
			if (building > 0 || !running) unawake.Add(mb);
			else Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			if (!mb.go.active) { if (!unawake.Contains(mb)) unawake.Add(mb); return; }
			unawake.Remove(mb);
			mb.awoken = true;
			unstarted.Add(mb);
			Call(mb, "Awake");
		}

		static void WakeAll()
		{
			unawake.RemoveAll(mb => mb.destroyed);
			foreach (var mb in unawake.ToArray()) Awake(mb);
		}

		// A script that waited on an inactive object wakes when it becomes active.
		internal static void WakeWaiting(GameObject go)
		{
			if (building > 0 || !running) return;
			foreach (var mb in unawake.ToArray()) if (mb.go == go) Awake(mb);
		}

		internal static void MakePrefab(GameObject go)
		{
			go.prefab = true;
			foreach (var c in go.components)
				if (c is MonoBehaviour mb) { unawake.Remove(mb); unstarted.Remove(mb); }
			foreach (var child in go.transform.children) MakePrefab(child.gameObject);
		}

		#endregion

		#region Frames

		internal static void Frame(float dt)
		{
			running = true;
			try
			{
				frameCount++;
				WakeAll();
				FlushDestroys();
				Input.BeginFrame();
				float scaled = dt * Time.timeScale;
				unscaledTime += dt;
				time += scaled;
				deltaTime = scaled;

				// 1. Start
				foreach (var mb in unstarted.ToArray())
				{
					if (mb.destroyed) { unstarted.Remove(mb); continue; }
					if (!mb.enabled || !mb.go.active) continue;
					unstarted.Remove(mb);
					mb.started = true;
					Call(mb, "Start");
				}

				// 2. Fixed steps, each followed by the physics step and the contacts
				float fdt = Time.fixedDeltaTime;
				while (fdt > 0 && fixedTime + fdt <= time + 1e-7)
				{
					fixedTime += fdt;
					deltaTime = fdt;
					inFixedStep = true;
					try
					{
						foreach (var mb in Scripts()) if (Runs(mb)) Call(mb, "FixedUpdate");
						Physics.Step(fdt);
					}
					finally { inFixedStep = false; }
				}
				deltaTime = scaled;

				// 3. Update
				foreach (var mb in Scripts()) if (Runs(mb)) Call(mb, "Update");
				// 4. Coroutines
				Resume();
				// 5. LateUpdate
				foreach (var mb in Scripts()) if (Runs(mb)) Call(mb, "LateUpdate");
				// 6. Rendering
				Camera.RenderAll();
				// 7. OnGUI
				GuiRecorder.BeginPass();
				foreach (var mb in Scripts()) if (Runs(mb)) Call(mb, "OnGUI");
				GuiRecorder.EndPass();
				// 8. Destroys and a level load
				FlushDestroys();
				if (pendingLevel >= 0)
				{
					int index = pendingLevel;
					pendingLevel = -1;
					LoadLevel(index, false);
				}
				Input.EndFrame();
			}
			finally { running = false; }
		}

		#endregion

		#region Levels

		// Destroys all but what DontDestroyOnLoad keeps (and prefabs), builds, wakes, then
		// OnLevelWasLoaded for every script (not for the first level).
		internal static void LoadLevel(int index, bool first)
		{
			var level = levels[index];
			if (!first)
				foreach (var go in Live())
					if (!go.destroyed && !Kept(go)) DestroyNow(go);
			Application.loadedLevel = index;
			levelLoadTime = time;
			building++;
			try { level.build(); }
			finally { building--; }
			bool was = running;
			running = true;
			try
			{
				WakeAll();
				if (!first)
					foreach (var mb in Scripts())
						if (!mb.destroyed && mb.awoken) Call(mb, "OnLevelWasLoaded", index);
				// What destroyed itself in Awake never starts.
				FlushDestroys();
			}
			finally { running = was; }
		}

		static bool Kept(GameObject go)
		{
			for (var t = go.transform; t != null; t = t.parent) if (t.gameObject.keep) return true;
			return false;
		}

		#endregion

		#region Destroy

		static void FlushDestroys()
		{
			var list = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (var o in list) DestroyNow(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.Dead(o)) return;
			if (o is GameObject go)
			{
				go.transform.Detach();
				MarkDestroyed(go);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (var c in go.components) c.destroyed = true;
			foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		#endregion

		#region Calls and messages

		// A method and its parameter types.
		sealed class Callable { internal MethodInfo m; internal Type[] ps; }

		static readonly Dictionary<(Type, string), Callable[]> methods = new Dictionary<(Type, string), Callable[]>();

		// The methods of that name, public or not, nearest declaration first (looked up once per type).
		static Callable[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			var list = new List<Callable>();
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition)
						list.Add(new Callable { m = m, ps = Array.ConvertAll(m.GetParameters(), p => p.ParameterType) });
			return methods[(type, name)] = list.ToArray();
		}

		// A method taking the arguments given, else one taking none.
		static Callable Pick(Callable[] cs, int argc, object arg)
		{
			foreach (var k in cs)
				if (k.ps.Length == argc && (argc != 1 || arg == null || k.ps[0].IsInstanceOfType(arg))) return k;
			foreach (var k in cs) if (k.ps.Length == 0) return k;
			return null;
		}

		// Calls a callback if the script has it; one returning IEnumerator runs as a coroutine.
		internal static bool Call(Component c, string name, params object[] args)
		{
			var k = Pick(Methods(c.GetType(), name), args.Length, args.Length == 1 ? args[0] : null);
			if (k == null) return false;
			Invoke(c, k, args);
			return true;
		}

		// Passes the arguments only to a method that takes them.
		static void Invoke(Component c, Callable k, object[] args)
		{
			MethodInfo m = k.m;
			try
			{
				object r = m.Invoke(c, k.ps.Length == 0 ? null : args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException, m); }
			catch (ArgumentException ex) { LogException(ex, m); }
		}

		static void LogException(Exception ex, MethodInfo m)
		{
			Debug.Write("Error: " + ex.GetType().Name + ": " + ex.Message + " (in " + m.DeclaringType.Name + "." + m.Name + ")");
		}

		// SendMessage: every component of the GameObject; one parameter gets the value, none gets nothing.
		internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				var k = Pick(Methods(c.GetType(), name), 1, value);
				if (k == null) continue;
				received = true;
				Invoke(c, k, new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!", go);
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine(r);
		}

		static bool OwnerAlive(MonoBehaviour mb) { return !mb.destroyed && !mb.go.destroyed && mb.go.active; }

		// Runs the routine to its next yield and notes what it waits for.
		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception ex)
			{
				Debug.Write("Error: " + ex.GetType().Name + ": " + ex.Message + " (in a coroutine of " + r.owner.GetType().Name + ")");
				more = false;
			}
			if (!more) { Finish(r); return; }
			object y = r.body.Current;
			r.waitOn = y;
			r.resumeFrame = frameCount + 1;
			r.resumeTime = 0;
			if (y is WaitForSeconds w) r.resumeTime = time + w.seconds;
			if (y is Coroutine c && !c.routine.done) c.routine.waiters.Add(r);
		}

		// Those waiting on a finished routine go on at once.
		static void Finish(Routine r)
		{
			r.done = true;
			foreach (var w in r.waiters)
				if (!w.done && OwnerAlive(w.owner)) Step(w);
		}

		static bool Ready(Routine r)
		{
			if (r.waitOn is Coroutine c && !c.routine.done) return false;
			return frameCount >= r.resumeFrame && time >= r.resumeTime - 1e-7;
		}

		static void Resume()
		{
			foreach (var r in routines.ToArray())
			{
				if (r.done) continue;
				if (!OwnerAlive(r.owner)) { r.done = true; continue; }
				if (Ready(r)) Step(r);
			}
			routines.RemoveAll(r => r.done);
		}

		#endregion
	}
}

// The scene builders' tools: what Unity's scene files and prefabs give the game, made in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Kit
{
	// A GameObject under parent (null: a root of the scene), with an optional tag.
	public static GameObject Go(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
	{
		return Go(name, parent, tag).AddComponent<T>();
	}

	// An FSM as the game lays it out: a child "FSM" of the owner holding FSM_StateManager, one child object per state;
	// the first state is the start state.
	public static FSM_StateManager Fsm(GameObject owner, params Type[] states)
	{
		GameObject fsmObj = Go("FSM", owner.transform);
		FSM_StateManager fsm = fsmObj.AddComponent<FSM_StateManager>();
		foreach (Type t in states)
		{
			FSM_GameState state = (FSM_GameState)AddComponent(Go(t.Name, fsmObj.transform), t);
			if (fsm.startState == null) fsm.startState = state;
		}
		return fsm;
	}

	// Prefabs live under an inactive root: they get no messages and are not found, and Instantiate makes active copies.
	// The scene's prefab root is destroyed with the scene; keep=true gives the root kept across loads (prefabs of the boot managers).
	static GameObject sceneRoot, keptRoot;

	public static Transform PrefabRoot(bool keep = false)
	{
		GameObject root = keep ? keptRoot : sceneRoot;
		if (root == null)
		{
			root = Go(keep ? "_keptPrefabs" : "_prefabs");
			root.SetActive(false);
			if (keep) { UnityEngine.Object.DontDestroyOnLoad(root); keptRoot = root; } else sceneRoot = root;
		}
		return root.transform;
	}

	public static GameObject Prefab(string name, bool keep = false)
	{
		return Go(name, PrefabRoot(keep));
	}

	// A button as the menus lay it out: a tk2dUIItem (with the collider tk2d hits) and the UIControllerSelector that lets keys reach it.
	public static tk2dUIItem Button(string name, Transform parent)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIControllerSelector>();
		return go.AddComponent<tk2dUIItem>();
	}

	public static UIControllerSelector Sel(Component c)
	{
		return c.GetComponent<UIControllerSelector>();
	}

	// Selectors in a row (or a column): the keys move from one to the next. Returns them as a list (a UI container).
	public static List<UIControllerSelector> Row(bool vertical, params Component[] items)
	{
		List<UIControllerSelector> list = new List<UIControllerSelector>();
		foreach (Component c in items) list.Add(c as UIControllerSelector ?? Sel(c));
		for (int i = 1; i < list.Count; i++)
		{
			if (vertical) { list[i - 1].bottomSelScript = list[i]; list[i].topSelScript = list[i - 1]; }
			else { list[i - 1].rightSelScript = list[i]; list[i].leftSelScript = list[i - 1]; }
		}
		return list;
	}

	// What Unity's scene file gives a component before its Awake: every inspector field set. Lists and arrays empty, strings "",
	// [Serializable] data made; a GameObject field gets a child object named after the field (a field named *Prefab: a prefab),
	// a Transform field that child's transform, an engine/asset component field a child holding that component (filled the same way;
	// a tk2dUIItem also gets its UIControllerSelector, a toggle button its own tk2dUIItem, an AudioSource a blank clip). Fields typed with the game's own classes are the
	// builder's, except a selector "xSel" that goes with a button field "xButton"/"xBtn"/"x" (or gets a button of its own).
	// Fields already set are kept: set the special ones first, then Fill.
	// keep: prefabs made for the fields go to the root kept across loads (for the DontDestroyOnLoad managers).
	public static T Fill<T>(T c, int depth = 2, bool keep = false) where T : Component
	{
		foreach (FieldInfo f in InspectorFields(c.GetType()))
		{
			object cur = f.GetValue(c);
			if (cur is UnityEngine.Object ? (UnityEngine.Object)cur != null : cur != null) continue;
			object v = Make(f, c, depth, keep);
			if (v != null) f.SetValue(c, v);
		}
		return c;
	}

	// Only the plain part of Fill (empty lists and arrays, "", [Serializable] data): a builder can add to the lists before Fill.
	public static T Empty<T>(T c) where T : Component
	{
		foreach (FieldInfo f in InspectorFields(c.GetType()))
			if (f.GetValue(c) == null && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(c, Make(f, c, 0));
		return c;
	}

	// AddComponent by type (the generic one, for a type known at run time).
	public static Component AddComponent(GameObject go, Type t)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(go, null);
	}

	// A sound placeholder: an AudioSource with a blank clip.
	public static AudioSource Sound(string name, Transform parent)
	{
		AudioSource a = Go(name, parent).AddComponent<AudioSource>();
		a.clip = BlankClip();
		return a;
	}

	static AudioClip BlankClip()
	{
		return new AudioClip();
	}

	static readonly Assembly game = typeof(GameManager).Assembly;

	static IEnumerable<FieldInfo> InspectorFields(Type t)
	{
		for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool hidden = false, serialized = false;
				foreach (object a in f.GetCustomAttributes(true))
				{
					string n = a.GetType().Name;
					if (n == "HideInInspector" || n == "NonSerializedAttribute") hidden = true;
					if (n == "SerializeField") serialized = true;
				}
				if ((f.IsPublic && !hidden) || serialized) yield return f;
			}
	}

	static object Make(FieldInfo f, Component owner, int depth, bool keep = false)
	{
		Type t = f.FieldType;
		Transform parent = owner.transform;
		if (t == typeof(string)) return "";
		if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
		if (f.Name.EndsWith("Prefab")) parent = PrefabRoot(keep);
		if (t == typeof(GameObject)) return Go(f.Name, parent);
		if (t == typeof(Transform)) return Go(f.Name, parent).transform;
		if (t == typeof(UIControllerSelector)) return SelFor(f, owner);
		if (typeof(Component).IsAssignableFrom(t))
		{
			if (t.IsAbstract || t.Assembly == game || depth <= 0) return null;
			if (t == typeof(AudioSource)) return Sound(f.Name, parent);
			if (typeof(tk2dUIBaseItemControl).IsAssignableFrom(t))
			{
				// a toggle / up-down button sits on its own button
				tk2dUIItem item = Button(f.Name, parent);
				tk2dUIBaseItemControl control = (tk2dUIBaseItemControl)AddComponent(item.gameObject, t);
				control.uiItem = item;
				return Fill(control, depth - 1, keep);
			}
			Component made = t == typeof(tk2dUIItem) ? Button(f.Name, parent) : AddComponent(Go(f.Name, parent), t);
			return Fill(made, depth - 1, keep);
		}
		if (!typeof(UnityEngine.Object).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0
			&& !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
			return Activator.CreateInstance(t);
		return null;
	}

	static UIControllerSelector SelFor(FieldInfo f, Component owner)
	{
		string stem = f.Name.Substring(0, f.Name.Length - (f.Name.EndsWith("Sel") ? 3 : 0));
		foreach (string n in new[] { stem + "Button", stem + "Btn", stem })
		{
			FieldInfo b = owner.GetType().GetField(n);
			if (b != null && b.Name != f.Name && typeof(Component).IsAssignableFrom(b.FieldType))
			{
				Component button = (Component)b.GetValue(owner);
				if (button == null) { button = (Component)Make(b, owner, 1); b.SetValue(owner, button); }
				if (button != null) return Sel(button) ?? button.gameObject.AddComponent<UIControllerSelector>();
			}
		}
		return Sel(Button(f.Name, owner.transform));
	}
}

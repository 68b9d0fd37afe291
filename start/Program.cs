// Host program: stands in for the Unity player (scene list, prefabs, player input read from stdin).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    static readonly string[] SceneNames = { "menus", "arena", "testbed", "demos" };

    public static int Main(string[] args)
    {
        int index = Array.IndexOf(SceneNames, args.Length > 0 ? args[0] : "menus");
        if (index < 0) { Console.WriteLine("usage: Game [menus|arena [GAME_TYPE]|testbed|demos]"); return 2; }
        // The arena opened directly takes the mode that the editor's GameController field (init_Game_Type) would hold.
        if (args.Length > 1) GameControllerObject.InitGameType = (GameController.GAME_TYPE)Enum.Parse(typeof(GameController.GAME_TYPE), args[1], true);
        Start(index);
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
        EngineLoop.Quit();
        return 0;
    }

    /// <summary>Registers scenes and prefabs, loads scene `index` and runs one frame (Start).</summary>
    public static void Start(int index)
    {
        EngineLoop.RegisterScene(0, "menus", MenusScene.Build);
        EngineLoop.RegisterScene(1, "arena", ArenaScene.Build);
        EngineLoop.RegisterScene(2, "testbed", TestbedScene.Build);
        EngineLoop.RegisterScene(3, "demos", DemosScene.Build);
        Prefabs.RegisterAll();
        EngineLoop.LoadScene(index);
        EngineLoop.RunFrame();
    }

    /// <summary>Runs one player command; errors are printed, never thrown.</summary>
    public static void Command(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "frames": EngineLoop.RunFrames(int.Parse(w[1])); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
                case "stick": UltimateJoystick.SetPosition(w[1], F(w[2]), F(w[3])); break;
                case "mouse": Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0f); break;
                case "click": Click(w[1]); break;
                case "call": Call(w[1], w.Skip(2).ToArray()); break;
                case "type": TypeText(w[1], line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? ""); break;
                case "show": Show(); break;
                case "pointer": Pointer(w[1], w.Length > 2 ? (GameObject)Convert(w[2], typeof(GameObject)) : null); break;
                default: Console.WriteLine("error: unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("error: " + line + ": " + e.GetType().Name + ": " + e.Message.Replace('\n', ' '));
        }
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Click(string name)
    {
        // NAME#i: the i-th active Button of that name (clones share names). A tap acts as in Unity: a cover shown over
        // the button (or over the whole screen) takes it, and a button that is not interactable does nothing.
        Button b = (Button)Convert(name, typeof(Button));
        if (UnityEngine.Object.FindObjectsOfType<TapCover>().Any(c => c.covered == b || c.covered == null)) return;
        b.OnPointerClick(new PointerEventData(EventSystem.current));
    }

    static System.Type FindType(string name)
    {
        System.Type t = typeof(Program).Assembly.GetTypes().FirstOrDefault(x => x.FullName == name)
            ?? typeof(Program).Assembly.GetTypes().FirstOrDefault(x => x.Name == name);
        if (t == null) throw new ArgumentException("no type " + name);
        return t;
    }

    static object Target(System.Type t)
    {
        // Plain singletons (mDataManager, mPGSManager) are reached through their static `instance`.
        if (!typeof(UnityEngine.Object).IsAssignableFrom(t))
            return t.GetField("instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) ?? throw new ArgumentException("no " + t.Name + ".instance");
        UnityEngine.Object o = UnityEngine.Object.FindObjectOfType(t);
        if (o == null) throw new ArgumentException("no active " + t.Name + " in the scene");
        return o;
    }

    static void Call(string spec, string[] args)
    {
        int dot = spec.LastIndexOf('.');
        System.Type t = FindType(spec.Substring(0, dot));
        string name = spec.Substring(dot + 1);
        MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Where(x => x.Name == name)
            .OrderBy(x => x.GetParameters().Length == args.Length ? 0 : 1).FirstOrDefault();
        if (m == null) throw new ArgumentException("no public method " + spec);
        ParameterInfo[] ps = m.GetParameters();
        object[] vals = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            // A last string parameter takes the rest of the line, so it may hold spaces.
            string a = i == ps.Length - 1 && ps[i].ParameterType == typeof(string) && args.Length > ps.Length
                ? string.Join(" ", args.Skip(i)) : i < args.Length ? args[i] : null;
            vals[i] = a == null ? (ps[i].HasDefaultValue ? ps[i].DefaultValue : throw new ArgumentException("missing argument " + ps[i].Name)) : Convert(a, ps[i].ParameterType);
        }
        // A plain singleton or a static method is no scene component's: it can only be read (a value back), so a
        // command never does what no button does, such as marking the game bought.
        if ((m.IsStatic || !typeof(UnityEngine.Object).IsAssignableFrom(t)) && m.ReturnType == typeof(void))
            throw new ArgumentException(t.Name + " is not in the scene: only its values can be read");
        object result = m.Invoke(m.IsStatic ? null : Target(t), vals);
        if (m.ReturnType != typeof(void)) Console.WriteLine("=> " + result);
    }

    static object Convert(string a, System.Type p)
    {
        if (p == typeof(string)) return a;
        if (p == typeof(int)) return int.Parse(a, CultureInfo.InvariantCulture);
        if (p == typeof(float)) return F(a);
        if (p == typeof(bool)) return bool.Parse(a);
        if (p.IsEnum) return Enum.Parse(p, a, true);
        int hash = a.LastIndexOf('#');
        if (hash > 0 && (typeof(Component).IsAssignableFrom(p) || p == typeof(GameObject)))
        {
            // NAME#i: the i-th active component of that type (or object) named NAME (clones share names).
            Component[] all = UnityEngine.Object.FindObjectsOfType(p == typeof(GameObject) ? typeof(Transform) : p).Cast<Component>().Where(c => c.name == a.Substring(0, hash)).ToArray();
            return p == typeof(GameObject) ? all[int.Parse(a.Substring(hash + 1))].gameObject : all[int.Parse(a.Substring(hash + 1))];
        }
        GameObject go = GameObject.Find(a);
        if (go == null) throw new ArgumentException("no active GameObject named " + a);
        if (p == typeof(GameObject)) return go;
        Component c = go.GetComponent(p);
        if (c == null) throw new ArgumentException(a + " has no " + p.Name);
        return c;
    }

    /// <summary>
    /// What the EventSystem sends to the object under the pointer: `down` selects it and holds mouse button 0
    /// (`up` lets go); the event (enter, exit, down, up, click) goes to that object's handlers of it.
    /// </summary>
    static void Pointer(string ev, GameObject go)
    {
        if (ev == "down") { EventSystem.current.SetSelectedGameObject(go); Input.HoldKey(KeyCode.Mouse0, true); }
        if (ev == "up") Input.HoldKey(KeyCode.Mouse0, false);
        if (go == null) return;
        PointerEventData data = new PointerEventData(EventSystem.current) { pointerEnter = go, pointerPress = go };
        string method = "OnPointer" + char.ToUpperInvariant(ev[0]) + ev.Substring(1);
        foreach (Component c in go.GetComponents<Component>())
            c.GetType().GetMethod(method, new[] { typeof(PointerEventData) })?.Invoke(c, new object[] { data });
    }

    static void TypeText(string spec, string text)
    {
        int dot = spec.LastIndexOf('.');
        System.Type t = FindType(spec.Substring(0, dot));
        FieldInfo f = t.GetField(spec.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (f == null) throw new ArgumentException("no field " + spec);
        object v = f.GetValue(Target(t));
        if (v is InputField input)
        {
            input.text = text;
            input.onEndEdit.Invoke(input.text);
        }
        else if (v is Text label) label.text = text;
        else if (v is Dropdown list) list.value = int.Parse(text); // the option picked, by index
        else throw new ArgumentException(spec + " is not a Text, InputField or Dropdown");
    }

    static void Show()
    {
        // FindObjectsOfType gives the enabled Texts on active objects only.
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(GameObject.PathOf(t.gameObject) + ": " + t.text);
    }
}

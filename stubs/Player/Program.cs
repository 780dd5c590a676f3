// Stand-in for the Unity player: loads the main scene, runs frames and turns typed commands into taps, drags and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Help = @"commands:
  wait S                      run S seconds of frames
  tap Class.Method [args] [@Holder#n]
                              call what a button or animation event calls (a method of the game's own
                              component); args are int, float, bool, text,
                              or Class.field for a component (the one on that field's object);
                              @Holder#n aims at the n-th active Holder (or hands it in as the first argument)
  drag i j k ...              touch board cells i, j, k in order, then lift
  touch X Y                   touch the screen at X Y for a frame, then lift
  type Class.field text       type text into the field (the Text on that object)
  back                        the Escape key for one frame
  pause | resume              OnApplicationPause(true | false) to every behaviour
  show Class[#n]              print the component's fields as the screen shows them
  prefs                       print the PlayerPrefs
  help                        this list";

    public static int Main(string[] args)
    {
        Assembly.Load("Game");
        SceneManager.LoadScene("GamePlay");
        PlayerLoop.RunFrame();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>Runs one command line, as typed.</summary>
    public static void Run(string line)
    {
        string[] words = Split(line);
        string[] rest = words.Skip(1).ToArray();
        switch (words[0])
        {
            case "wait": Frames(float.Parse(rest[0], CultureInfo.InvariantCulture)); break;
            case "tap": Tap(rest); PlayerLoop.RunFrame(); break;
            case "drag": Drag(rest.Select(int.Parse).ToArray()); break;
            case "touch":
                // The touch goes from Began straight to no touch at all, with no Ended frame,
                // unlike a finger on a Unity device, which reports Ended on the frame it lifts.
                Input.SetTouches(new Touch(new Vector2(float.Parse(rest[0], CultureInfo.InvariantCulture), float.Parse(rest[1], CultureInfo.InvariantCulture)), TouchPhase.Began));
                PlayerLoop.RunFrame();
                Input.SetTouches();
                PlayerLoop.RunFrame();
                break;
            case "type": FieldObject(rest[0]).GetComponent<Text>().text = string.Join(" ", rest.Skip(1)).Trim('"'); break;
            case "back": Input.SetKeyDown(KeyCode.Escape); PlayerLoop.RunFrame(); break;
            case "pause": PlayerLoop.SendApplicationPause(true); PlayerLoop.RunFrame(); break;
            case "resume": PlayerLoop.SendApplicationPause(false); PlayerLoop.RunFrame(); break;
            case "show": Show(rest[0]); break;
            case "prefs": foreach (var pair in PlayerPrefs.All()) Console.WriteLine("  " + pair.Key + " = " + pair.Value); break;
            case "help": Console.WriteLine(Help); break;
            default: Console.WriteLine("unknown command; type help"); break;
        }
    }

    static void Frames(float seconds)
    {
        // One command second is always 30 frames, whatever the clock says: wait 0.5 runs ceil(15)
        // = 15 frames and wait 0.01 runs ceil(0.3) = 1, whereas a Unity player runs frames at its
        // own pace.
        for (int i = 0; i < Mathf.CeilToInt(seconds * 30f) && !Application.quitRequested; i++) PlayerLoop.RunFrame();
    }

    static string[] Split(string line)
    {
        var words = new List<string>();
        foreach (string part in System.Text.RegularExpressions.Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value))
            words.Add(part);
        return words.ToArray();
    }

    /// <summary>Only the game's own classes: the stand-ins are not the player's to reach.</summary>
    static Type GameType(string name)
    {
        return Assembly.Load("Game").GetType(name) ?? throw new Exception("no class " + name + " in the game");
    }

    static bool Active(UnityEngine.Object o)
    {
        return o is Behaviour b ? b.isActiveAndEnabled : o is Component c && c.gameObject.activeInHierarchy;
    }

    static UnityEngine.Object Nth(Type type, int n)
    {
        var found = UnityEngine.Object.FindObjectsOfType(type).Where(Active).ToList();
        if (n >= found.Count) throw new Exception("no active " + type.Name + "#" + n);
        return found[n];
    }

    static object Target(Type type, string holder)
    {
        if (holder != null)
        {
            string[] parts = holder.Split('#');
            var holding = (Component)Nth(GameType(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 0);
            return holding.gameObject.GetComponent(type);
        }
        for (Type t = type; t != null; t = t.BaseType)
            if (t.IsGenericType && t.GetGenericTypeDefinition().Name == "Singleton`1")
                return t.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        return Nth(type, 0);
    }

    /// <summary>The object a component's field holds, for "Class.field".</summary>
    static GameObject FieldObject(string classField)
    {
        int dot = classField.LastIndexOf('.');
        Type type = GameType(classField.Substring(0, dot));
        FieldInfo field = type.GetField(classField.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            ?? throw new Exception("no field " + classField);
        object value = field.GetValue(Target(type, null));
        return value as GameObject ?? ((Component)value).gameObject;
    }

    static void Tap(string[] words)
    {
        string holder = words.FirstOrDefault(w => w.StartsWith("@"))?.Substring(1);
        string[] args = words.Skip(1).Where(w => !w.StartsWith("@")).ToArray();
        int dot = words[0].LastIndexOf('.');
        Type type = GameType(words[0].Substring(0, dot));
        string name = words[0].Substring(dot + 1);
        var methods = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(m => m.Name == name).ToList();
        // A button can hand its own component to the method: the holder then goes in as the first argument.
        MethodInfo handed = holder == null ? null : methods.FirstOrDefault(m => m.GetParameters().Length == args.Length + 1
            && m.GetParameters()[0].ParameterType.Name == holder.Split('#')[0]);
        object target = Target(type, handed == null ? holder : null);
        // Parameters left out take their defaults (Type.Missing), as a button's call would.
        MethodInfo method = handed ?? methods.FirstOrDefault(m => m.GetParameters().Length == args.Length)
            ?? methods.FirstOrDefault(m => m.GetParameters().Skip(args.Length).All(p => p.IsOptional))
            ?? throw new Exception("no method " + words[0] + " with " + args.Length + " arguments");
        var values = new List<object>();
        if (holder != null)
        {
            // A disabled button on the holder takes no tap.
            var holding = (Component)Target(GameType(holder.Split('#')[0]), holder);
            Button button = holding.GetComponentsInChildren<Button>().FirstOrDefault();
            if (button != null && button.gameObject == holding.gameObject && !button.interactable) throw new Exception("the button is not interactable");
        }
        if (handed != null) values.Add(Target(handed.GetParameters()[0].ParameterType, holder));
        values.AddRange(args.Select((a, i) => Convert(a, method.GetParameters()[values.Count == 0 ? i : i + 1].ParameterType)));
        values.AddRange(method.GetParameters().Skip(values.Count).Select(p => Type.Missing));
        // The method is called straight by reflection, so listeners on a Button's onClick do not
        // run, unlike a click in Unity, where the button invokes every listener.
        object result = method.Invoke(target, values.ToArray());
        if (result is IEnumerator routine && target is MonoBehaviour host) host.StartCoroutine(routine);
    }

    static object Convert(string text, Type type)
    {
        text = text.Trim('"');
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(string)) return text;
        if (typeof(Component).IsAssignableFrom(type)) return FieldObject(text).GetComponent(type);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Drag(int[] cells)
    {
        int board = LayerMask.NameToLayer("board");
        var colliders = UnityEngine.Object.FindObjectsOfType<BoxCollider2D>()
            .Where(c => c.gameObject.activeInHierarchy && c.gameObject.layer == board).ToList();
        for (int i = 0; i < cells.Length; i++)
        {
            BoxCollider2D cell = colliders.FirstOrDefault(c => c.gameObject.name == cells[i].ToString())
                ?? throw new Exception("no board cell " + cells[i]);
            Input.SetTouches(new Touch(cell.transform.position, i == 0 ? TouchPhase.Began : TouchPhase.Moved));
            PlayerLoop.RunFrame();
            PlayerLoop.RunFrame();
        }
        Input.SetTouches(new Touch(Input.GetTouch(0).position, TouchPhase.Ended));
        PlayerLoop.RunFrame();
        Input.SetTouches();
        PlayerLoop.RunFrame();
    }

    static void Show(string what)
    {
        string[] parts = what.Split('#');
        Type type = GameType(parts[0]);
        object target = parts.Length > 1 ? Nth(type, int.Parse(parts[1])) : Target(type, null);
        Console.WriteLine(what + ":");
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (field.IsPrivate && field.GetCustomAttribute<SerializeField>() == null || field.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
            object value = field.GetValue(target);
            if (value is IList list && !(value is string))
            {
                for (int i = 0; i < list.Count; i++)
                {
                    string shown = Describe(list[i]);
                    if (shown != null) Console.WriteLine("  " + field.Name + "[" + i + "]: " + shown);
                }
            }
            else
            {
                string shown = Describe(value);
                if (shown != null) Console.WriteLine("  " + field.Name + ": " + shown);
            }
        }
    }

    static string Describe(object value)
    {
        if (value is UnityEngine.Object o && o == null) return null;
        string active = value is Component c ? (c.gameObject.activeInHierarchy ? "" : " (hidden)") : "";
        switch (value)
        {
            case null: return null;
            case Text text: return "\"" + text.text + "\"" + active;
            case Image image: return "sprite=" + (image.sprite != null ? image.sprite.name : "none") + " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + active;
            case RawImage raw: return "texture=" + (raw.texture != null ? raw.texture.name : "none") + active;
            case Slider slider: return "value=" + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + slider.maxValue + active;
            case Button button: return "button" + (button.interactable ? "" : " (not interactable)") + active;
            case GameObject go: return go.activeInHierarchy ? "shown" : "hidden";
            case Sprite sprite: return "sprite " + sprite.name;
            case string s: return "\"" + s + "\"";
            case int or float or bool or long or double or Enum: return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            default: return null;
        }
    }
}

// The start: a console program that plays the engine's part for the scripts in src/. It reads one command a line, from
// the file named on its command line or from standard input ('#' starts a comment), and prints what the stand-ins report.
//   make NAME [PARENT]            set OBJ TYPE MEMBER VALUE...   active OBJ true|false      prefab OBJ
//   add OBJ TYPE                  clip NAME [SECONDS]            send OBJ METHOD [ARGUMENT]
//   press X Y   drag X Y   release   touch PHASE X Y   key NAME   wait SECONDS   print OBJ [TYPE MEMBER]
// Positions are world x,y; press, drag, release, touch and key play one frame, wait plays 60 frames a second.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Keyed by the name given to make; a second make with the same name replaces the entry, and
    /// the older object stays in the scene, reachable only through GameObject.Find.
    /// </summary>
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
    /// <summary>
    /// Types of GameManager's assembly come before the engine's, so TypeNamed takes the first match
    /// by short name from there.
    /// </summary>
    static readonly Type[] types = typeof(GameManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).ToArray();
    /// <summary>
    /// DeclaredOnly limits each lookup to one class, which lets MemberOf find a derived class's
    /// member before an inherited one of the same name.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static void Main(string[] args)
    {
        // Invariant culture makes float.Parse read "0.5" and number output use a dot whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        for (int number = 1; (line = input.ReadLine()) != null; number++)
        {
            // Text after '#' is dropped and the rest is split on any whitespace, so a blank or
            // comment-only line gives no words and runs nothing.
            string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0)
                    Run(words);
            }
            catch (Exception e)
            {
                // A failing command, including one missing a word so that w is indexed past its
                // end, only prints its line number and message; later lines still run.
                Console.WriteLine("line " + number + ": " + e.Message);
            }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "make":
                made[w[1]] = new GameObject(w[1]);
                // The new object starts at the world origin and SetParent keeps that world
                // position, so its local position becomes the offset from the parent.
                if (w.Length > 2)
                    made[w[1]].transform.SetParent(Find(w[2]).transform);
                break;
            case "add":
                Find(w[1]).AddComponent(TypeNamed(w[2]));
                break;
            case "set":
                Type type = TypeNamed(w[2]);
                MemberInfo member = MemberOf(type, w[3]);
                // MemberOf returns only fields and properties, so the cast to PropertyInfo holds
                // whenever the member is not a field.
                Type valueType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                // An array takes one word per element; any other type gets the remaining words
                // joined by spaces, so "set Ball SpriteRenderer color 1,0,0" gives Parse "1,0,0",
                // a Color of alpha 1.
                object value = valueType.IsArray ? ArrayOf(valueType.GetElementType(), w.Skip(4)) : Parse(valueType, string.Join(" ", w.Skip(4)));
                if (member is FieldInfo field)
                    field.SetValue(Target(w[1], type), value);
                else
                    ((PropertyInfo)member).SetValue(Target(w[1], type), value);
                break;
            case "active":
                Find(w[1]).SetActive(bool.Parse(w[2]));
                break;
            case "prefab":
                Host.Register(Find(w[1]));
                break;
            case "clip":
                // A clip given no length lasts 1 second; registering it by name lets
                // Resources.Load return it.
                Host.Register(new AudioClip { name = w[1], length = w.Length > 2 ? float.Parse(w[2]) : 1 });
                break;
            case "send":
                // The optional fourth word goes as a string, which the host converts to the
                // receiving method's one parameter type.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "press":
            case "drag":
                // press and drag both hold the mouse at that screen point; a down is reported only
                // on the frame the hold begins, so a second press without a release acts as a
                // drag.
                Host.MousePosition = Host.ToScreen(new Vector2(float.Parse(w[1]), float.Parse(w[2])));
                Host.MouseHeld = true;
                Frames(1);
                break;
            case "release":
                Host.MouseHeld = false;
                Frames(1);
                break;
            case "touch":
                Host.Touches.Add(new Touch { phase = Enum.Parse<TouchPhase>(w[1], true), position = Host.ToScreen(new Vector2(float.Parse(w[2]), float.Parse(w[3]))) });
                Frames(1);
                break;
            case "key":
                Host.Keys.Add(Enum.Parse<KeyCode>(w[1], true));
                Frames(1);
                break;
            case "wait":
                // Seconds are rounded to whole 60 Hz frames: wait 0.5 plays 30 frames, wait 0.01
                // gives 0.6 and rounds to 1, wait 0.005 plays none.
                Frames((int)Math.Round(float.Parse(w[1]) * 60));
                break;
            case "print":
                // With at least four words print shows that one member; with fewer it prints the
                // object's summary from State.
                Type shown = w.Length > 3 ? TypeNamed(w[2]) : null;
                Console.WriteLine(shown != null ? w[1] + " " + w[3] + ": " + Show(Get(Target(w[1], shown), MemberOf(shown, w[3]))) : State(Find(w[1])));
                break;
            default:
                throw new Exception("unknown command " + w[0]);
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame(1 / 60f);
    }

    /// <summary>An object made here (a prefab too), else an active one found by name.</summary>
    static GameObject Find(string name)
    {
        // made is searched first, so an inactive object or a prefab taken out of the scene is
        // still found by its script name.
        if (made.TryGetValue(name, out GameObject go))
            return go;
        return GameObject.Find(name) ?? throw new Exception("unknown object " + name);
    }

    static Type TypeNamed(string name)
    {
        return types.FirstOrDefault(t => t.Name == name) ?? throw new Exception("unknown type " + name);
    }

    /// <summary>The object's component of that type, or the type's own Instance where no object has the name.</summary>
    static object Target(string name, Type type)
    {
        // The static Instance field is used only when no object has the name, so "set GameManager
        // GameManager ItemColorSelect 2" reaches GameManager.Instance.
        if (!made.ContainsKey(name) && GameObject.Find(name) == null && type.GetField("Instance") is FieldInfo instance)
            return instance.GetValue(null);
        return Find(name).GetComponent(type) ?? throw new Exception(name + " has no " + type.Name);
    }

    static MemberInfo MemberOf(Type type, string name)
    {
        // Walks up the base classes because Members is DeclaredOnly, and takes the first field or
        // property, skipping methods of that name.
        for (Type t = type; t != null; t = t.BaseType)
            if (t.GetMember(name, Members).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo) is MemberInfo m)
                return m;
        throw new Exception(type.Name + " has no " + name);
    }

    static object Get(object target, MemberInfo member)
    {
        return member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
    }

    static Array ArrayOf(Type element, IEnumerable<string> words)
    {
        // Items are parsed as objects first; Array.Copy then unboxes or casts them into an array
        // of the element type, which a field such as Sprite[] needs.
        object[] items = words.Select(word => Parse(element, word)).ToArray();
        Array array = Array.CreateInstance(element, items.Length);
        Array.Copy(items, array, items.Length);
        return array;
    }

    static object Parse(Type type, string text)
    {
        // Only structs that are neither primitive nor enum read their text as comma-separated
        // floats; for every other type n stays null and is not used.
        float[] n = type.IsValueType && !type.IsPrimitive && !type.IsEnum ? text.Split(',').Select(float.Parse).ToArray() : null;
        if (type == typeof(Vector2))
            return new Vector2(n[0], n[1]);
        if (type == typeof(Vector3))
            return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
        if (type == typeof(Color))
            return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
        // The number is the mask's bit value, not a layer index: 4 selects layer 2.
        if (type == typeof(LayerMask))
            return new LayerMask { value = (int)n[0] };
        if (type.IsEnum)
            return Enum.Parse(type, text, true);
        if (type == typeof(Sprite))
            return new Sprite { name = text };
        if (type == typeof(AudioClip))
            return Resources.Load<AudioClip>(text) ?? new AudioClip { name = text };
        if (type == typeof(GameObject))
            return Find(text);
        if (typeof(Component).IsAssignableFrom(type))
            return Find(text).GetComponent(type) ?? throw new Exception(text + " has no " + type.Name);
        // Remaining types such as int, float, bool and string go through Convert.ChangeType, which
        // reads them with the culture set in Main.
        return Convert.ChangeType(text, type);
    }

    static string Show(object value)
    {
        if (value is Array array)
            return string.Join(" ", array.Cast<object>().Select(Show));
        // Floats print with at most three decimals, null prints as none, and array elements are
        // joined by spaces.
        return value is float f ? Host.Show(f) : value?.ToString() ?? "none";
    }

    static string State(GameObject go)
    {
        // A destroyed object compares equal to null through the engine's ==, yet its reference and
        // name remain, so its name can still be printed.
        if (go == null)
            return go.name + ": destroyed";
        Transform t = go.transform;
        // Rotation prints only the z angle, the one angle the host keeps.
        return go.name + (go.activeInHierarchy ? ": active" : ": inactive") + ", position " + t.position + ", rotation " + Host.Show(t.localEulerAngles.z)
            + ", scale " + t.localScale + ", children " + t.childCount + ", components " + string.Join(" ", go.GetComponents<Component>().Select(c => c.GetType().Name));
    }
}

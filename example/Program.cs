// The start: does the engine's part on the stand-in. It opens "Levels", then reads the player's input,
// a line each, from the file named on the command line or else from standard input, and steps the engine.
// "open NAME" opens a scene as the app's launch does ("Menu" has no way out in the scripts).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Open("Levels");
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        for (string line; (line = input.ReadLine()) != null;)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(w); }
            catch (InvalidOperationException) { Console.WriteLine("no such object or component"); }
        }
    }

    static GameObject Named(string name, int n = 1) { return Engine.objects.Where(g => g.name == name).Skip(n - 1).First(); }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "open": Engine.Open(w[1]); break;
            case "wait": Engine.Wait(float.Parse(w[1])); break;
            case "tap": Console.WriteLine(Engine.Tap(Named(w[1], w.Length > 2 ? int.Parse(w[2]) : 1)) ? "touch reached it" : "touch missed it: hidden or its collider off"); break;
            case "key": Engine.Key(Enum.Parse<KeyCode>(w[1])); break;
            case "collide": Engine.Collide(Named(w[1]), Named(w[2])); break;
            case "reach": Engine.Reach(Named(w[1]), Named(w[2])); break;
            case "size": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); Engine.Frame(); break;
            case "speed": Engine.Frame(() => PlayerScript.speed = float.Parse(w[1])); break;
            case "call":
                var target = Named(w[1]).GetComponents(typeof(Component)).First(c => c.GetType().Name == w[2]);
                var method = target.GetType().GetMethod(w[3]);
                Engine.Frame(() => method.Invoke(target, method.GetParameters().Select((p, i) => Convert.ChangeType(w[4 + i], p.ParameterType)).ToArray()));
                break;
            case "show":
                if (w[1] == "app")
                {
                    var app = MApplication.instance;
                    Console.WriteLine("level " + app.currentLevel + ", pause " + app.pause + ", time scale " + Time.timeScale + ", open levels " + app.profile.levels
                        + ", stars " + string.Join(" ", Enumerable.Range(0, 16).Select(app.profile.getStars)) + ", rating " + app.profile.rating);
                    break;
                }
                var g = Named(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                Console.WriteLine(g.name + (g.activeInHierarchy ? " active" : " hidden") + " at " + g.transform.position);
                foreach (var c in g.GetComponents(typeof(Component)).Skip(1)) Console.WriteLine("  " + c.GetType().Name + Values(c));
                break;
        }
    }

    static string Values(Component c)
    {
        string s = "";
        for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
            foreach (var m in t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                object v = null;
                try
                {
                    if (m is FieldInfo f && !f.IsLiteral) v = f.GetValue(c);
                    if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) v = p.GetValue(c);
                }
                catch (TargetInvocationException) { }
                if (v != null && !(v is Delegate) && Text(v) != v.GetType().ToString()) s += " " + m.Name + "=" + Text(v);
            }
        return s;
    }

    static string Text(object v)
    {
        if (v is UnityEngine.Object o) return o.name;
        if (v is float f) return f.ToString("0.##");
        if (v is IEnumerable e && !(v is string)) return "[" + string.Join(" ", e.Cast<object>().Select(Text)) + "]";
        return v.ToString();
    }
}

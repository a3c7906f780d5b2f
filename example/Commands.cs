/*
 * Turns text lines into game input and text output: Run splits a line, Do dispatches on its first
 * word, and each verb either calls a component method by reflection, clicks a named Button, sends
 * contact messages between named objects, advances the host, or prints the live object tree. The
 * output is empty when an action succeeds quietly. Boot runs once before any line, registering the
 * builders and then loading Splash.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The player's input, one line at a time (also used by the tests): tap, press, wait, key, touch, dump.
public static class Commands
{
    public static void Boot()
    {
        Tables.Register();
        SceneManager.LoadScene("Splash");
    }

    // runs one line and returns what it printed
    public static string Run(string line)
    {
        // The line splits into at most three pieces, and the third keeps the rest of the line, so
        // "tap Shop#2.Buy 3" gives tap, Shop#2.Buy and 3, while a blank line gives none.
        var w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string output;
        try { output = w.Length == 0 ? "" : Do(w); }
        catch (Exception e) { output = "error: " + (e.InnerException ?? e).Message; }
        if (output.Length > 0) Console.WriteLine(output);
        return output;
    }

    static string Do(string[] w)
    {
        switch (w[0])
        {
            case "tap":
                // A dot means Type.Method; otherwise the words after tap, rejoined with spaces,
                // name a button.
                var said = w[1].Contains('.') ? Call(w[1], w.Length > 2 ? w[2] : null) : Click(string.Join(" ", w.Skip(1)));
                Host.Frame();
                return said;
            case "press": Host.Press(Num(w[1]), Num(w[2])); Host.Run(2 / 60f); return "";
            case "wait": Host.Run(Num(w[1])); return "";
            case "key": Host.Key(Enum.Parse<KeyCode>(w[1], true)); Host.Frame(); return "";
            case "touch": return Touch(w[1], w[2]);
            case "dump": return Dump();
        }
        return "unknown command: " + w[0];
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Type.Method [arg] or Type#N.Method [arg]: the handler on the (N-th, from 1) live active component of that class
    static string Call(string spec, string arg)
    {
        // The split is at the last dot, so "Dialog#2.Close" gives the name Dialog, the index 2 and
        // the method Close.
        var dot = spec.LastIndexOf('.');
        var name = spec.Substring(0, dot).Split('#');
        var method = spec.Substring(dot + 1);
        int n = name.Length > 1 ? int.Parse(name[1]) : 1;
        var target = Object.FindObjectsOfType<Component>().Where(c => IsA(c.GetType(), name[0])).ElementAtOrDefault(n - 1);
        if (target == null) return "tap: no active " + spec.Substring(0, dot);
        MethodInfo m = null;
        // DeclaredOnly together with the walk up the base types finds private handlers declared on
        // base classes; the first method with the right name and 0 or 1 parameters wins.
        for (var t = target.GetType(); m == null && t != null; t = t.BaseType)
            m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
        if (m == null) return "tap: no method " + spec;
        object[] args = arg == null ? null : new[] { Parse(arg, m.GetParameters()[0].ParameterType) };
        // A throwing handler is logged to standard error and returned as text, not rethrown, so
        // Run adds no "error:" prefix.
        try { m.Invoke(target, args); }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
            return "Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
        }
        return "";
    }

    static bool IsA(Type t, string name) => t != null && (t.Name == name || IsA(t.BaseType, name));

    /// <summary>
    /// Enums parse case-insensitively, and other types convert with the invariant culture, so "1.5"
    /// reads as a float in any locale.
    /// </summary>
    static object Parse(string arg, Type type) =>
        type.IsEnum ? Enum.Parse(type, arg, true) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);

    // clicks the Button of the active object of that name (the topmost one if several)
    static string Click(string name)
    {
        var button = Object.FindObjectsOfType<Button>().LastOrDefault(b => b.name == name);
        if (button == null) return "tap: no active button " + name;
        if (!button.interactable) return "tap: " + name + " is not interactable";
        button.onClick.Invoke();
        return "";
    }

    // the physics stand-in: a contact between two named objects, reported to both
    static string Touch(string a, string b)
    {
        GameObject ga = GameObject.Find(a), gb = GameObject.Find(b);
        if (ga == null || gb == null) return "touch: no active " + (ga == null ? a : b);
        // Each object hears both messages with the other as its partner; a partner without a
        // Collider2D gets one added, and it keeps it.
        foreach (var (self, other) in new[] { (ga, gb), (gb, ga) })
        {
            self.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>());
            self.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        }
        Host.Frame();
        return "";
    }

    // the renderer's stand-in: the active scene, then each active object (open dialogs first, topmost first) with its text
    static string Dump()
    {
        var text = new StringBuilder("screen: " + SceneManager.GetActiveScene().name);
        var dialogs = Object.FindObjectsOfType<Dialog>().Select(d => d.transform).Reverse().ToList();
        foreach (var d in dialogs) Print(d, 0, text, dialogs, d);
        // Every root follows, and Print skips dialog subtrees here, so each dialog appears once,
        // at the top.
        foreach (var t in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Print(t, 0, text, dialogs, null);
        return text.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder text, List<Transform> dialogs, Transform head)
    {
        // A dialog prints only from its own head call, never again inside a parent's tree.
        if (t != head && dialogs.Contains(t)) return;
        var label = t.GetComponent<Text>();
        // Each level indents two spaces, so a child Title with text "Hi" prints as "  Title
        // \"Hi\""; inactive children are left out.
        text.Append('\n').Append(' ', depth * 2).Append(t.name);
        if (label != null && label.text != "") text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Print(t.GetChild(i), depth + 1, text, dialogs, head);
    }
}

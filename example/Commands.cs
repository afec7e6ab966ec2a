/*
 * Turns one typed line into an action on the running scene: the first word picks the command and
 * the rest are its arguments. wait passes game time through Engine.Run; click, key, pointer,
 * collide and leave hand their effect to Engine.Frame; move and show act at once. Bad input is
 * printed instead of thrown, so the read loop in Program keeps going.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's and the physics engine's part: each typed command acts on the running scene.
/// </summary>
public static class Commands
{
    public const string Help = @"Commands, one a line:
  wait SECONDS                   run SECONDS of game time
  click NAME METHOD [ARG]        call a public METHOD (an enum ARG by its name) on the active object NAME (or component type NAME), as a button does
  key KEY                        hold KeyCode KEY (e.g. Escape) for one frame, then release it for one
  pointer NAME down|up|click X Y a pointer event at (X, Y) on the object NAME
  collide NAME OTHER             NAME touches OTHER (e.g. collide RightEgrang Ground)
  leave NAME OTHER               NAME stops touching OTHER
  move NAME DX DY                move the object NAME, with its children
  show                           print the active objects: name, [Animator state], ""Text""";

    public static void Run(string line)
    {
        // Runs of spaces collapse into one gap, so a name that contains a space can't be typed;
        // words past the ones a command reads are ignored.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A blank line gives no words, lands in the empty case and does nothing.
            switch (w.Length == 0 ? "" : w[0])
            {
                case "":
                    break;
                case "wait":
                    Engine.Run(Number(w[1]));
                    break;
                case "click":
                    Click(w[1], w[2], w.Length > 3 ? w[3] : null);
                    break;
                case "key":
                    // Parsing is case-sensitive, so "escape" throws ArgumentException, which the
                    // catch below prints.
                    KeyCode key = Enum.Parse<KeyCode>(w[1]);
                    Engine.HeldKeys.Add(key);
                    // The key is held for exactly one frame and then released for one, so code
                    // that polls keys sees a press and then a release.
                    Engine.Frame();
                    Engine.HeldKeys.Remove(key);
                    Engine.Frame();
                    break;
                case "pointer":
                    // A kind other than down, up or click is not rejected: Pointer then runs a
                    // frame that delivers nothing.
                    Pointer(Find(w[1]), w[2], new PointerEventData { position = new Vector2(Number(w[3]), Number(w[4])) });
                    break;
                case "collide":
                case "leave":
                    GameObject go = Find(w[1]), other = Find(w[2]);
                    Engine.Frame(() => go.SendMessage(w[0] == "collide" ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D(other)));
                    break;
                case "move":
                    // No frame runs here, so game code sees the move only when time next passes.
                    Find(w[1]).transform.position += new Vector3(Number(w[2]), Number(w[3]), 0);
                    break;
                case "show":
                    Engine.Roots().ForEach(go => Show(go, ""));
                    break;
                default:
                    Console.WriteLine("Unknown command: " + w[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException || e is InvalidCastException)
        {
            // Exception types other than these escape Run and end Program.Main, which has no
            // handler; an IndexOutOfRangeException means too few words, as in "wait" alone.
            Console.WriteLine(e is IndexOutOfRangeException ? "Missing words: see the commands above" : e.Message);
        }
    }

    private static float Number(string word)
    {
        // A comma is a group separator in the invariant culture, so "1,5" gives 15, not 1.5.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new InvalidOperationException("No active object named " + name);
    }

    /// <summary>
    /// Calls METHOD on the component of the object NAME that has it, or else on the active
    /// component whose type is named NAME, then runs one frame.
    /// </summary>
    private static void Click(string name, string method, string arg)
    {
        // An object found by name wins outright; only when no active object has that name is NAME
        // matched against component type names, without namespace.
        GameObject go = GameObject.Find(name);
        IEnumerable<MonoBehaviour> targets = go != null ? go.GetComponents<MonoBehaviour>()
            : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Name == name);
        foreach (MonoBehaviour target in targets)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] p = m.GetParameters();
                // Takes the first public instance method, inherited ones included, with this name
                // and zero parameters (no ARG) or exactly one (ARG given); among such overloads,
                // GetMethods order decides.
                if (m.Name == method && p.Length == (arg == null ? 0 : 1))
                {
                    // For example "2.5" given to a float parameter becomes 2.5f; a type Convert
                    // can't reach throws InvalidCastException, which Run prints.
                    object[] args = arg == null ? new object[0] : new[] { p[0].ParameterType.IsEnum ? Enum.Parse(p[0].ParameterType, arg) : Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) };
                    Engine.Frame(() => m.Invoke(target, args));
                    return;
                }
            }
        }
        throw new InvalidOperationException("No public " + method + " on an active " + name);
    }

    private static void Pointer(GameObject go, string kind, PointerEventData data)
    {
        Engine.Frame(() =>
        {
            // Every component that implements this kind's handler gets the same event data, in
            // component order.
            foreach (Component c in go.GetComponents<Component>())
            {
                if (kind == "down" && c is IPointerDownHandler down)
                {
                    down.OnPointerDown(data);
                }
                else if (kind == "up" && c is IPointerUpHandler up)
                {
                    up.OnPointerUp(data);
                }
                else if (kind == "click" && c is IPointerClickHandler click)
                {
                    click.OnPointerClick(data);
                }
            }
        });
    }

    private static void Show(GameObject go, string indent)
    {
        // An inactive object hides its whole subtree, including children that are active
        // themselves.
        if (!go.activeSelf)
        {
            return;
        }
        Animator animator = go.GetComponent<Animator>();
        Text text = go.GetComponent<Text>();
        // For example "  ButtonMainMenu [Show]" one level deep; the bracket and quote parts appear
        // only when those components exist.
        Console.WriteLine(indent + go.name + (animator != null ? " [" + animator.CurrentState + "]" : "") + (text != null ? " \"" + text.text + "\"" : ""));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}

// Stand-in for the Unity player window: a console player. It reads commands, one a line, acts as a user would on
// the screen (buttons, fields, sliders, toggles, keys, pointer, IMGUI controls), and runs at least one frame after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Player
    {
        readonly TextWriter output;

        public Player(TextWriter output) { this.output = output; }

        public bool Quit { get; private set; }

        // Reads commands until `quit` or the end of the input.
        public void Run(TextReader input)
        {
            string line;
            while (!Quit && (line = input.ReadLine()) != null) Execute(line);
        }

        // Runs one command, then at least one frame; returns what was printed meanwhile.
        public string Execute(string line)
        {
            var previous = Console.Out;
            var captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                line = line.Trim();
                if (line.Length > 0 && !line.StartsWith("#"))
                {
                    Console.WriteLine("> " + line);
                    try { Command(line); }
                    catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
                    Engine.Frame();
                }
            }
            finally { Console.SetOut(previous); }
            var text = captured.ToString();
            output.Write(text);
            return text;
        }

        void Command(string line)
        {
            var parts = line.Split(new[] { ' ' }, 2);
            string verb = parts[0], rest = parts.Length > 1 ? parts[1].Trim() : "";
            string target = rest.Split(' ')[0], arg = rest.Length > target.Length ? rest.Substring(target.Length + 1) : null;
            switch (verb)
            {
                case "show": Show(); break;
                case "wait":
                    int frames = (int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) / Time.FrameTime - 0.001);
                    for (int i = 1; i < frames; i++) Engine.Frame();
                    break;
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
                case "call": Call(target, arg); break;
                case "click":
                    var o = Resolve(target);
                    // A Toggle flips even when it is not interactable, which a real click in Unity
                    // would not do; a Button is checked for interactable, and its onClick is
                    // invoked directly rather than through the EventSystem's pointer events.
                    if (o is Toggle) { Select((Toggle)o); ((Toggle)o).isOn = !((Toggle)o).isOn; }
                    else if (!Find<Button>(o).interactable) Console.WriteLine("button not interactable: " + target);
                    else { Select(Find<Button>(o)); Find<Button>(o).onClick.Invoke(); }
                    break;
                case "type":
                    var field = Find<InputField>(Resolve(target));
                    field.OnPointerClick(new PointerEventData(EventSystem.current));
                    // The text is set and onEndEdit fired even on a field that is not
                    // interactable, which a Unity user could not edit.
                    field.text = arg ?? "";
                    field.onEndEdit.Invoke(field.text);
                    break;
                case "set":
                    var s = Resolve(target);
                    // Toggles and sliders are set without any interactable check, unlike input
                    // through Unity's UI.
                    if (s is Toggle) { Select((Toggle)s); ((Toggle)s).isOn = bool.Parse(arg); }
                    else { Select(Find<Slider>(s)); Find<Slider>(s).value = float.Parse(arg, CultureInfo.InvariantCulture); }
                    break;
                case "point":
                case "leave":
                    var go = Find<Transform>(Resolve(target)).gameObject;
                    var data = new PointerEventData(EventSystem.current);
                    foreach (var c in go.components.ToList())
                    {
                        if (verb == "point" && c is IPointerEnterHandler) ((IPointerEnterHandler)c).OnPointerEnter(data);
                        if (verb == "leave" && c is IPointerExitHandler) ((IPointerExitHandler)c).OnPointerExit(data);
                    }
                    break;
                case "gui":
                    if (target.StartsWith("#")) IMGUIState.Type(int.Parse(target.Substring(1)), arg ?? "");
                    else IMGUIState.Click(rest);
                    Engine.Frame();
                    if (!IMGUIState.LastRequestHit) Console.WriteLine("no such IMGUI control: " + rest);
                    break;
                case "quit": Quit = true; break;
                default: Console.WriteLine("unknown command: " + verb); break;
            }
        }

        // A user's press makes the control the EventSystem's selection, as a click on a field does.
        static void Select(Component control)
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(control.gameObject);
        }

        // `Type`, `Type[n]` (the n-th active one, from 0, in hierarchy order) or `Type.field`.
        static Component Component(string spec)
        {
            int bracket = spec.IndexOf('[');
            string name = bracket < 0 ? spec : spec.Substring(0, bracket);
            int index = bracket < 0 ? 0 : int.Parse(spec.Substring(bracket + 1, spec.IndexOf(']') - bracket - 1));
            var found = Engine.AllObjects(false).SelectMany(g => g.components)
                .Where(c => c.GetType().Name == name || c.GetType().FullName == name).ToList();
            if (index >= found.Count) throw new ArgumentException("no active component " + spec);
            return found[index];
        }

        static object Resolve(string spec)
        {
            int dot = spec.IndexOf('.', Math.Max(0, spec.IndexOf(']')));
            var c = Component(dot < 0 ? spec : spec.Substring(0, dot));
            if (dot < 0) return c;
            string member = spec.Substring(dot + 1);
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var f = c.GetType().GetField(member, all);
            if (f != null) return f.GetValue(c);
            var p = c.GetType().GetProperty(member, all);
            if (p != null) return p.GetValue(c);
            throw new ArgumentException("no member " + spec);
        }

        static T Find<T>(object o) where T : Component
        {
            var t = o as T;
            if (t == null && o is Component) t = ((Component)o).GetComponent<T>();
            if (t == null && o is GameObject) t = ((GameObject)o).GetComponent<T>();
            if (t == null) throw new ArgumentException("no " + typeof(T).Name + " there");
            return t;
        }

        static void Call(string target, string arg)
        {
            int dot = target.LastIndexOf('.');
            var c = Component(target.Substring(0, dot));
            string name = target.Substring(dot + 1);
            int count = arg == null ? 0 : 1;
            var ms = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(x => x.Name == name && x.GetParameters().Length == count).ToList();
            if (ms.Count == 0) throw new ArgumentException("no public method " + name + " with " + count + " argument(s)");
            // Of overloads (MudaRegiao(int) and MudaRegiao(bool)), the first that takes the argument.
            var m = ms.FirstOrDefault(x => count == 0 || Converts(arg, x.GetParameters()[0].ParameterType)) ?? ms[0];
            var args = count == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            var result = m.Invoke(c, args);
            if (result != null) Console.WriteLine(result);
        }

        static bool Converts(string text, Type type)
        {
            try { Convert(text, type); return true; }
            catch (Exception) { return false; }
        }

        static object Convert(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // What a user sees: every active Text, InputField, Slider and Toggle not hidden by a transparent CanvasGroup,
        // by its path, then the controls of the last IMGUI pass.
        void Show()
        {
            var sb = new StringBuilder();
            foreach (var go in Engine.AllObjects(false))
            {
                if (Hidden(go.transform)) continue;
                foreach (var c in go.components)
                {
                    string value = null;
                    if (c is Text) value = "\"" + ((Text)c).text + "\"";
                    else if (c is InputField) value = "input \"" + ((InputField)c).text + "\"" + (((InputField)c).interactable ? "" : " (off)");
                    else if (c is Slider) value = "slider " + ((Slider)c).value.ToString(CultureInfo.InvariantCulture);
                    else if (c is Toggle) value = "toggle " + (((Toggle)c).isOn ? "[x]" : "[ ]");
                    if (value != null && !(c is Text && go.transform.parent != null && go.transform.parent.GetComponent<InputField>() != null))
                        sb.AppendLine(Path(go.transform) + ": " + value);
                }
            }
            foreach (var l in IMGUIState.LastPass) sb.AppendLine(l);
            Console.Write(sb.ToString());
        }

        static bool Hidden(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.alpha <= 0.01f) return true;
            }
            return false;
        }

        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
    }
}

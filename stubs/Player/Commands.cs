// Part of the stand-in for the Unity player: the player's typed commands (show, click, enter, exit, drag, type,
// wait). Tests run the same commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WELRINOR;

namespace Player
{
    public static class Commands
    {
        public const float SecondsPerCommand = 0.5f;

        /// <summary>Loads scene 0 from the scene table and lets it start.</summary>
        public static void Start()
        {
            StandIn.Reset();
            Scenes.Register();
            StandIn.LoadNow(0);
            StandIn.Run(SecondsPerCommand);
        }

        /// <summary>Runs one command, then 0.5 s of game time; returns what it prints.</summary>
        public static string Run(string line)
        {
            string output = Do(line.Trim());
            StandIn.Run(SecondsPerCommand);
            return output;
        }

        static string Do(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            PointerEventData pointer = new PointerEventData { position = Input.mousePosition };
            switch (words[0])
            {
                case "show":
                    return Show();
                case "wait":
                    StandIn.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "";
                case "type":
                    if (words.Length < 2) return "usage: type NAME TEXT\n";
                    Text text = StandIn.SceneObjects().Where(g => g.activeInHierarchy && g.name == words[1]).SelectMany(g => g.GetComponents<Text>()).FirstOrDefault();
                    if (text == null) return $"no text '{words[1]}'\n";
                    text.text = string.Join(" ", words.Skip(2));
                    return "";
                case "click":
                    // Unity's EventSystem raycasts from the pointer and sends the click to the
                    // topmost hit graphic; here the target is picked by name and only its own
                    // graphics are checked, so objects covering it do not block the click.
                    return Send<IPointerClickHandler>(words, h => { if (Hit((Component)(object)h)) h.OnPointerClick(pointer); });
                case "enter":
                    return Send<IPointerEnterHandler>(words, h => h.OnPointerEnter(pointer));
                case "exit":
                    return Send<IPointerExitHandler>(words, h => h.OnPointerExit(pointer));
                case "drag":
                    if (words.Length < 4) return "usage: drag NAME [N] X Y\n";
                    pointer.position = new Vector2(float.Parse(words[^2], CultureInfo.InvariantCulture), float.Parse(words[^1], CultureInfo.InvariantCulture));
                    return Drag(words.Take(words.Length - 2).ToArray(), pointer);
                default:
                    return $"unknown command '{words[0]}' (show, click, enter, exit, drag, type, wait, quit)\n";
            }
        }

        static List<T> Handlers<T>(GameObject g) => g.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToList();
        static bool Interactive(GameObject g) =>
            Handlers<IPointerClickHandler>(g).Count + Handlers<IPointerEnterHandler>(g).Count + Handlers<IDragHandler>(g).Count > 0;

        /// <summary>The Nth (1-based, in hierarchy order, as show numbers them) active interactive object of that name, holding a handler of T.</summary>
        static GameObject Find<T>(string[] words, out string error)
        {
            int n = words.Length > 2 && int.TryParse(words[2], out int k) ? k : 1;
            error = null;
            if (words.Length < 2) { error = $"usage: {words[0]} NAME [N]\n"; return null; }
            GameObject target = StandIn.SceneObjects().Where(g => g.activeInHierarchy && g.name == words[1] && Interactive(g)).Skip(n - 1).FirstOrDefault();
            if (target == null || Handlers<T>(target).Count == 0)
            {
                error = $"nothing to {words[0]} named '{words[1]}'" + (n > 1 ? $" {n}" : "") + "\n";
                return null;
            }
            return target;
        }

        static string Send<T>(string[] words, Action<T> call)
        {
            GameObject target = Find<T>(words, out string error);
            if (target == null) return error;
            foreach (T h in Handlers<T>(target)) StandIn.Guard(() => call(h));
            return "";
        }

        static string Drag(string[] words, PointerEventData pointer)
        {
            // Unity's EventSystem starts a drag only after the pointer passes its drag threshold
            // and sends OnDrag on each frame of movement; here begin, one OnDrag at the final
            // position and end come in three consecutive frames.
            GameObject target = Find<IDragHandler>(words, out string error) ?? Find<IBeginDragHandler>(words, out error);
            if (target == null) return error;
            foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(target)) StandIn.Guard(() => h.OnBeginDrag(pointer));
            StandIn.Frame();
            // Unity's Input.mousePosition has no setter; the stub's Input lets this line move the
            // pointer.
            Input.mousePosition = pointer.position;
            foreach (IDragHandler h in Handlers<IDragHandler>(target)) StandIn.Guard(() => h.OnDrag(pointer));
            StandIn.Frame();
            foreach (IEndDragHandler h in Handlers<IEndDragHandler>(target)) StandIn.Guard(() => h.OnEndDrag(pointer));
            return "";
        }

        /// <summary>The screen: each active object that shows text or takes a click, indented under its form; battle units with their HP.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            Dictionary<string, int> total = StandIn.SceneObjects().Where(g => g.activeInHierarchy && Interactive(g)).GroupBy(g => g.name).ToDictionary(x => x.Key, x => x.Count());
            foreach (GameObject root in StandIn.Roots.Where(r => r.activeInHierarchy))
            {
                bool header = !root.CompareTag(ConstPro.SYS_TAG_CANVAS);
                StringBuilder part = new StringBuilder();
                for (int i = 0; i < root.transform.childCount; i++) Print(root.transform.GetChild(i).gameObject, header ? 1 : 0, part, seen, total);
                if (part.Length > 0 && header) sb.Append(root.name).Append('\n');
                sb.Append(part);
            }
            return sb.ToString();
        }

        static bool Clickable(GameObject g) => Handlers<IPointerClickHandler>(g).Count > 0;
        /// <summary>A pointer reaches an object with no graphics (a placeholder's), or one with an enabled raycast target.</summary>
        static bool Hit(Component c)
        {
            Graphic[] graphics = c.GetComponents<Graphic>();
            return graphics.Length == 0 || graphics.Any(x => x.enabled && x.raycastTarget);
        }

        static void Print(GameObject g, int depth, StringBuilder sb, Dictionary<string, int> seen, Dictionary<string, int> total)
        {
            if (!g.activeInHierarchy) return;
            EntityUnderFireData life = g.GetComponents<EntityUnderFireData>().FirstOrDefault();
            EntityBaseData unit = g.GetComponents<EntityBaseData>().FirstOrDefault();
            if (life != null && unit != null)
            {
                string side = unit.Carp == 1 ? "ours" : "enemy";
                Vector3 at = g.transform.localPosition;
                sb.Append(new string(' ', depth * 2)).Append($"{WELRINOR.Game.C_CfgData.DataCfg_Entity[unit.CfgId].Name} ({side}) HP {life.Hp}/{life.HpMax} at {at.x:0.0},{at.z:0.0}");
                sb.Append(life.Shield > 0 ? $" shield {life.Shield}\n" : "\n");
                return;
            }
            Transform parent = g.transform.parent;
            bool form = parent != null && parent.CompareTag(ConstPro.SYS_TAG_CANVAS);
            Text text = g.GetComponents<Text>().FirstOrDefault();
            string words = text != null && text.enabled && text.text.Length > 0 ? text.text.Replace("\n", " / ") : null;
            Slider slider = g.GetComponents<Slider>().FirstOrDefault();
            if (slider != null) words = slider.value.ToString("0.00", CultureInfo.InvariantCulture);
            bool click = Clickable(g), hover = Handlers<IPointerEnterHandler>(g).Count > 0, drag = Handlers<IDragHandler>(g).Count > 0;
            bool shown = form || click || words != null || hover || drag;
            if (shown)
            {
                string name = g.name;
                if (click || hover || drag)
                {
                    seen[g.name] = seen.TryGetValue(g.name, out int k) ? k + 1 : 1;
                    string number = total[g.name] > 1 ? " " + seen[g.name] : "";
                    bool off = click && (g.GetComponents<Selectable>().All(s => !s.interactable) || !Hit(g.transform));
                    string icon = g.GetComponents<Image>().Select(i => i.sprite?.name).FirstOrDefault(n => !string.IsNullOrEmpty(n));
                    name = click ? "[" + g.name + number + (icon != null ? " " + icon : "") + (off ? " (off)" : "") + "]" : g.name + number;
                }
                sb.Append(new string(' ', depth * 2)).Append(name);
                if (hover) sb.Append(" <hover>");
                if (drag) sb.Append(" <drag>");
                if (words != null) sb.Append(": ").Append(words);
                sb.Append('\n');
            }
            for (int i = 0; i < g.transform.childCount; i++) Print(g.transform.GetChild(i).gameObject, shown ? depth + 1 : depth, sb, seen, total);
        }
    }
}

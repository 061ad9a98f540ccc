// Plays Unity's part for a player: starts the engine on scene 0, turns typed commands into real
// input (clicks, swipes, UI drags, keys, pointer enter and exit), runs frames and prints the
// screen as text. The tests drive the game through these same helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SlideCube;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The helpers reach the game only through Engine, Input and components found by name. The
    /// errors they raise themselves are ArgumentException for a bad command, direction or name, and
    /// InvalidOperationException for a disabled button; Program catches both, prints them and reads
    /// on.
    /// </summary>
    public static class Host
    {
        /// <summary>Game time that runs after each command, so that its effect shows.</summary>
        public const float Settle = 1.5f;
        /// <summary>
        /// Length of each swipe and each UI drag in screen pixels. A swipe covers it in four steps
        /// of 75 pixels.
        /// </summary>
        public const float SwipePixels = 300;

        /// <summary>Empties the engine, opens the prefs file, and loads scene 0 as Unity does at launch.</summary>
        public static void Start(string prefsPath, int? seed = null)
        {
            Engine.Reset(prefsPath);
            // With a seed, Unity's random generator starts from the same state on every run, so
            // the same seed and commands draw the same values; without one, the generator is not
            // touched here.
            if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
            Scenes.Register();
            Engine.LoadNow(0);
            Run(0.5f);
        }

        public static void Run(float seconds)
        {
            // The frame count is seconds divided by Time.deltaTime, rounded half to even by
            // Math.Round and recomputed on each pass. If deltaTime were 0.02, Settle's 1.5 s would
            // give 75 frames. Zero or negative time runs no frame, and a requested quit ends the
            // loop early.
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.QuitRequested; i++)
                Engine.Step();
        }

        /// <summary>One typed command, then a moment of game time (a wait runs just its own time).</summary>
        public static void Command(string line)
        {
            // Runs of spaces count as one separator, so a blank or all-space line returns at once
            // and runs no time.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : "";
            switch (words[0])
            {
                case "click": Click(arg); break;
                case "swipe": Swipe(arg); break;
                // arg was rejoined with single spaces, so its first word is the object name. A
                // direction is passed only when the line has exactly three words; any other line
                // reaches Drag with an empty direction, which it rejects.
                case "drag": Drag(arg.Split(' ')[0], words.Length == 3 ? words[2] : ""); break;
                case "key": Key(arg); break;
                case "hover": Find<IPointerEnterHandler>(arg).OnPointerEnter(new PointerEventData()); break;
                case "leave": Find<IPointerExitHandler>(arg).OnPointerExit(new PointerEventData()); break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same on any locale, and a
                    // non-number throws. The return skips Settle, so a wait runs only its own
                    // time.
                    Run(float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) ? seconds : throw new ArgumentException("wait SECONDS"));
                    return;
                default: throw new ArgumentException("unknown command: " + words[0]);
            }
            // Every other command is followed by 1.5 s of game time so that what it starts can
            // play out before the screen is printed. A command that throws skips this.
            Run(Settle);
        }

        public static void Click(string name)
        {
            var button = Find<Button>(name);
            if (!button.interactable) throw new InvalidOperationException(name + " is disabled");
            // The listeners added in Scenes are invoked directly, with no pointer events, so
            // nothing drawn over the button can block the click.
            button.onClick.Invoke();
        }

        public static void Swipe(string direction)
        {
            switch (direction)
            {
                case "left": Swipe(-SwipePixels, 0); break;
                case "right": Swipe(SwipePixels, 0); break;
                case "up": Swipe(0, SwipePixels); break;
                case "down": Swipe(0, -SwipePixels); break;
                default: throw new ArgumentException("swipe left, right, up or down");
            }
        }

        /// <summary>Press at the screen's centre, drag by (dx, dy) pixels over four frames, release.</summary>
        public static void Swipe(float dx, float dy)
        {
            var start = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
            Input.SetMouse(start, true);
            Engine.Step();
            for (int i = 1; i <= 4; i++)
            {
                // Step i moves i quarters of the way. For a left swipe dx is -300, so the x
                // offsets run -75, -150, -225 and -300, one frame each.
                Input.SetMouse(start + new Vector3(dx * i / 4, dy * i / 4, 0), true);
                Engine.Step();
            }
            // The release happens at the final point, which is where the last drag frame ended, so
            // the release frame sees no extra movement. Six frames pass in all.
            Input.SetMouse(start + new Vector3(dx, dy, 0), false);
            Engine.Step();
        }

        /// <summary>A UI drag on NAME: the finger moves left or right across part of the screen.</summary>
        public static void Drag(string name, string direction)
        {
            float dx = direction == "left" ? -SwipePixels : direction == "right" ? SwipePixels : throw new ArgumentException("drag NAME left or right");
            var start = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
            // The begin and end handlers are looked up separately and called back to back, with no
            // frames or move events between them. With DraImg, moved comes out equal to dx, so
            // -300 for left turns to the next page.
            Find<IBeginDragHandler>(name).OnBeginDrag(new PointerEventData { position = start });
            Find<IEndDragHandler>(name).OnEndDrag(new PointerEventData { position = start + new Vector2(dx, 0), delta = new Vector2(dx, 0) });
        }

        public static void Key(string name)
        {
            // Key names parse ignoring case, so "space" gives KeyCode.Space. An unknown name
            // throws ArgumentException from Enum.Parse.
            Input.PressKey(Enum.Parse<KeyCode>(name, true));
            Engine.Step();
        }

        /// <summary>The first component of type T on an active object named NAME.</summary>
        public static T Find<T>(string name)
        {
            // Objects are scanned in Engine.Objects order, skipping inactive ones and those
            // without a T, and the first match wins. The hero objects H1 to H6 under Player carry
            // no Button, so Find<Button>("H1") reaches the shop button of that name.
            var found = Engine.Objects().Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
            return found != null ? found : throw new ArgumentException("nothing active named " + name + " takes that");
        }

        // ---- the screen ----

        static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        static string ColorName(Color c) =>
            c == Color.red ? "red" : c == Color.yellow ? "yellow" : c == Color.white ? "white" : c == Color.black ? "black" : "blue";

        /// <summary>A box or static box on the board, not one playing its destroy animation.</summary>
        public static bool IsBox(GameObject o) =>
            (o.GetComponent<Box>() != null && !o.GetComponent<Box>().isGoingToDie) || (o.GetComponent<StaticBox>() != null && !o.GetComponent<StaticBox>().isGoingToDie);

        /// <summary>What a cell shows, seen from above: the player, a box, a static box, a point
        /// cube, a mega point cube, or nothing.</summary>
        static char Cell(Vector3 at, List<GameObject> objects)
        {
            // A cell starts empty and is only upgraded. A point cube fills it only while it is
            // still '.', so a box and a point cube in one cell always show the box, in either
            // order.
            char shown = '.';
            foreach (var o in objects)
            {
                var p = o.transform.position;
                // Only x and z are compared, so height is ignored. An object exactly 0.5 from a
                // centre still counts, so it can show in two adjacent cells.
                if (Math.Abs(p.x - at.x) > 0.5f || Math.Abs(p.z - at.z) > 0.5f) continue;
                if (o.GetComponent<PlayerController>() != null) return 'P';
                if (IsBox(o)) shown = o.GetComponent<Box>() != null ? 'B' : 'S';
                else if (shown == '.' && o.GetComponent<PointCube>() != null) shown = 'o';
                else if (shown == '.' && o.GetComponent<MegaPointCube>() != null) shown = 'M';
            }
            return shown;
        }

        public static string Render()
        {
            var objects = Engine.Objects().Where(o => o.activeInHierarchy).ToList();
            var text = new StringBuilder();
            var game = GameManager.Instance;
            text.AppendLine("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + (game != null ? " · " + game.GameState : "") + " ==");
            if (game != null && game.gridUnitList != null)
            {
                var camera = Camera.main.transform.position;
                // Clones are named like "G3(Clone)", so stripping the suffix and dropping
                // duplicates lists each box skin once.
                var skins = objects.Where(IsBox).Select(o => o.name.Replace("(Clone)", "")).Distinct();
                text.AppendLine("hero " + string.Join(" ", game.playerController.HeroArr.Where(h => h.activeSelf).Select(h => h.name))
                    + " · boxes " + string.Join(" ", skins) + " · camera (" + camera.x.ToString("F1") + ", " + camera.z.ToString("F1") + ")");
                text.AppendLine("board (P player, B box, S static box, o point cube, M mega point cube):");
                // Rows are printed from the highest y index down, so index 0 is the bottom row and
                // x grows to the right.
                for (int y = game.gridUnitList.GetLength(1) - 1; y >= 0; y--)
                {
                    text.Append("  ");
                    for (int x = 0; x < game.gridUnitList.GetLength(0); x++)
                        text.Append(Cell(game.gridUnitList[x, y].transform.position, objects)).Append(' ');
                    text.AppendLine();
                }
            }
            foreach (var label in objects.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.text != ""))
                text.AppendLine("  " + PathOf(label.transform) + ": " + label.text);
            // A button is tagged only where it differs from the default: a non-white image colour,
            // disabled, or a scale other than one, printed from x with two decimals (a scale of
            // 1.1 gives [x1.10]).
            var buttons = objects.Select(o => o.GetComponent<Button>()).Where(b => b != null)
                .Select(b => b.name + (b.GetComponent<Image>().color != Color.white ? "[" + ColorName(b.GetComponent<Image>().color) + "]" : "")
                    + (b.interactable ? "" : "[disabled]") + (b.transform.localScale != Vector3.one ? "[x" + b.transform.localScale.x.ToString("F2") + "]" : ""));
            text.AppendLine("buttons: " + string.Join(" ", buttons));
            var marks = objects.Where(o => o.GetComponent<Image>() != null && o.GetComponent<Button>() == null)
                .Select(o => o.name + " " + ((RectTransform)o.transform).sizeDelta.x + "x" + ((RectTransform)o.transform).sizeDelta.y + " " + ColorName(o.GetComponent<Image>().color));
            text.AppendLine("marks: " + string.Join(", ", marks));
            // PlayOneShot leaves a source's clip unset, so one-shot sounds do not appear here.
            // Clips set for Play show as playing or stopped.
            var music = objects.SelectMany(o => o.GetComponents<AudioSource>()).Where(a => a.clip != null)
                .Select(a => a.clip.name + (a.isPlaying ? " playing" : " stopped"));
            text.AppendLine("audio: " + string.Join(", ", music));
            return text.ToString();
        }
    }
}

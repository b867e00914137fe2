// The start: a console program that plays Unity's player for the game's scripts, and no more. It makes
// the objects of BeginScene and GameScene, loads BeginScene, runs frames, and reads commands from
// standard input, one a line (see README.md). Each command runs at least one frame.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Input is read until the stream ends; each line that is not blank and does not start with #
    /// runs one command through Run and then one more frame, so whatever a command causes is seen
    /// before the next line is read.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        // The builder must be set before LoadScene, because the scene swap calls it to make the
        // named scene's objects.
        SceneManager.sceneBuilder = BuildScene;
        SceneManager.LoadScene("BeginScene");
        // LoadScene swaps only at the end of a frame, so this first frame is what makes
        // BeginScene's objects before any command looks for them.
        PlayerLoop.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so several spaces still separate words, but no name given
            // to a command can contain a space.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            // A command that throws (a missing word, a number that does not parse) is logged and
            // the loop goes on, and the frame after it still runs.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                PlayerLoop.LogException(e);
            }
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>
    /// Every scene gets a camera tagged MainCamera at z -10. Only BeginScene gets CameraSize,
    /// AdMander and Main here, so any other name, GameScene among them, gets just the camera from
    /// this method.
    /// </summary>
    private static void BuildScene(string sceneName)
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        if (sceneName == "BeginScene")
        {
            camera.AddComponent<CameraSize>();
            // AddComponent on an active scene object runs Awake at once, so AdMander's Awake runs
            // before Main exists.
            new GameObject("AdMander").AddComponent<AdMander>();
            new GameObject("Main").AddComponent<Main>();
        }
    }

    private static void Run(string[] words)
    {
        // A command with too few words throws IndexOutOfRangeException, which Main logs.
        switch (words[0])
        {
            case "click":
                // The optional third word picks the nth button with that name, counting from 1 in
                // the order FindObjectsOfType gives, which is active objects in the order they
                // were made. For example, "click Ok 2" skips one match and takes the second. Skip
                // treats a count of 0 or less as 0, so such an index acts as 1.
                int index = words.Length > 2 ? int.Parse(words[2]) : 1;
                Button button = Object.FindObjectsOfType<Button>().Where(b => b.name == words[1]).Skip(index - 1).FirstOrDefault();
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1]);
                    return;
                }
                // The click goes straight to onClick's listeners, with no pointer events and no
                // frame in between.
                button.onClick.Invoke();
                break;
            case "drag":
                // Each word after "drag" is one point written "x,y", and its z is 0.
                Drag(words.Skip(1).Select(ParseVector).ToArray());
                break;
            case "wait":
                // Seconds become frames at 60 a second, and the loop runs one fewer because Main
                // runs one more after every command. "wait 0.5" gives 30 frames, 29 here and 1 in
                // Main. A wait that rounds to 1 or less still gets Main's one frame.
                int frames = (int)Math.Round(ParseFloat(words[1]) * 60);
                for (int i = 1; i < frames; i++)
                {
                    PlayerLoop.RunFrame();
                }
                break;
            case "collide":
            case "trigger":
                Contact(words[0] == "trigger", words[1], words[2]);
                break;
            case "move":
                GameObject moved = Find(words[1]);
                if (moved != null)
                {
                    // The x and y set are world coordinates and z is kept. The optional fourth
                    // word sets the world z angle in degrees.
                    moved.transform.position = new Vector3(ParseFloat(words[2]), ParseFloat(words[3]), moved.transform.position.z);
                    if (words.Length > 4)
                    {
                        moved.transform.eulerAngles = new Vector3(0, 0, ParseFloat(words[4]));
                    }
                }
                break;
            case "send":
                // The argument is passed as a string, or null when absent. With the default
                // RequireReceiver, a method no script has prints "has no receiver".
                Find(words[1])?.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "show":
                // Roots are taken from active objects in the order they were made, and each is
                // printed with its active subtree.
                foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                {
                    Show(root, 0);
                }
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// When no active object has the name, this prints "no object" and returns null, and every
    /// caller then stops without doing anything.
    /// </summary>
    private static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no object " + name);
        }
        return go;
    }

    /// <summary>
    /// Pointer down, begin-drag, one frame a point, end-drag, pointer up, sent to the active drag handler.
    /// </summary>
    private static void Drag(Vector3[] points)
    {
        // The first active MonoBehaviour that implements IBeginDragHandler gets the whole drag. It
        // is also cast to IDragHandler and IEndDragHandler, so it must implement all three or the
        // cast throws and Main logs it.
        MonoBehaviour handler = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b is IBeginDragHandler);
        if (handler == null)
        {
            Console.WriteLine("no drag handler");
            return;
        }
        // A single event object serves every call and holds no data, so handlers learn where the
        // pointer is only from Input.mousePosition, which is set before each frame.
        PointerEventData eventData = new PointerEventData();
        Input.mousePosition = points[0];
        Input.heldMouseButtons.Add(0);
        // One frame runs at the first point before OnBeginDrag, and one more runs before each
        // OnDrag, so the first point gets two frames. Three points give four frames here and one
        // more from Main.
        PlayerLoop.RunFrame();
        ((IBeginDragHandler)handler).OnBeginDrag(eventData);
        foreach (Vector3 point in points)
        {
            Input.mousePosition = point;
            PlayerLoop.RunFrame();
            ((IDragHandler)handler).OnDrag(eventData);
        }
        ((IEndDragHandler)handler).OnEndDrag(eventData);
        // The button is released with no frame in between, so Main's frame after the command is
        // the first that sees it up.
        Input.heldMouseButtons.Remove(0);
    }

    /// <summary>
    /// A contact between A and B goes to the scripts of both, each with the other.
    /// </summary>
    private static void Contact(bool trigger, string nameA, string nameB)
    {
        // Both names are looked up before the check, so each missing one is reported.
        GameObject a = Find(nameA);
        GameObject b = Find(nameB);
        if (a == null || b == null)
        {
            return;
        }
        // If either object has no Collider2D, the first one without it is named and no message is
        // sent to either.
        GameObject bare = new[] { a, b }.FirstOrDefault(go => go.GetComponent<Collider2D>() == null);
        if (bare != null)
        {
            Console.WriteLine(bare.name + " has no Collider2D");
            return;
        }
        // A gets its message before B. A trigger passes the other object's Collider2D, and a
        // collision passes a Collision2D made from the other object. DontRequireReceiver keeps
        // quiet when no script handles the message.
        if (trigger)
        {
            a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            a.SendMessage("OnCollisionEnter2D", new Collision2D(b), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollisionEnter2D", new Collision2D(a), SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// An active object a line, indented by depth, with what the screen shows of it.
    /// </summary>
    private static void Show(Transform t, int depth)
    {
        // An inactive object is skipped together with its whole subtree. Only activeSelf is
        // checked because every parent already passed this check on the way down.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        // Each level of depth adds two spaces.
        StringBuilder sb = new StringBuilder(new string(' ', depth * 2) + t.name);
        if (t.gameObject.tag != "Untagged")
        {
            sb.Append(" tag=" + t.gameObject.tag);
        }
        // Position, rotation and scale are local and appear only when they differ from 0, 0 and 1.
        // The z of position and scale is never shown.
        if (t.localPosition.x != 0 || t.localPosition.y != 0)
        {
            sb.Append(" pos=" + Format(t.localPosition.x) + "," + Format(t.localPosition.y));
        }
        if (t.localEulerAngles.z != 0)
        {
            sb.Append(" rot=" + Format(t.localEulerAngles.z));
        }
        if (t.localScale.x != 1 || t.localScale.y != 1)
        {
            // One number is printed when x and y are equal, otherwise "x,y". A scale of (2,2)
            // gives "scale=2" and (2,3) gives "scale=2,3".
            sb.Append(" scale=" + Format(t.localScale.x) + (t.localScale.y != t.localScale.x ? "," + Format(t.localScale.y) : ""));
        }
        // Components are reported in the order they were added. An Image with no sprite, or any
        // other component type, adds nothing.
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            switch (c)
            {
                case Text text:
                    sb.Append(" text=\"" + text.text + "\"");
                    break;
                case Image image when image.sprite != null:
                    sb.Append(" sprite=" + image.sprite.name);
                    break;
                case CanvasGroup group:
                    sb.Append(" alpha=" + Format(group.alpha));
                    break;
                case LineRenderer line:
                    // Each end color prints as a name when it equals one of ColorName's seven
                    // colors, otherwise as r,g,b.
                    sb.Append(" points=" + line.positionCount + " color=" + ColorName(line.startColor) + ">" + ColorName(line.endColor));
                    break;
                case Rigidbody2D body:
                    sb.Append(" body=" + body.bodyType);
                    // Force and spin are printed only when they are nonzero.
                    if (body.totalForce.x != 0 || body.totalForce.y != 0)
                    {
                        sb.Append(" force=" + Format(body.totalForce.x) + "," + Format(body.totalForce.y));
                    }
                    if (body.angularVelocity != 0)
                    {
                        sb.Append(" spin=" + Format(body.angularVelocity));
                    }
                    if (body.freezeRotation)
                    {
                        sb.Append(" frozen");
                    }
                    break;
            }
        }
        Console.WriteLine(sb);
        // Children come in the order they were parented, one level deeper.
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1);
        }
    }

    private static string ColorName(Color color)
    {
        string[] names = { "black", "red", "green", "blue", "yellow", "cyan", "magenta" };
        Color[] colors = { Color.black, Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta };
        // Array.IndexOf matches by Equals, so only an exact match gets a name. Color(1,0,0) gives
        // "red", while Color(1,0.5f,0) gives "1,0.5,0". Alpha is never shown.
        int i = Array.IndexOf(colors, color);
        return i >= 0 ? names[i] : string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", color.r, color.g, color.b);
    }

    private static string Format(float value)
    {
        // The value is rounded to at most two decimals, with no trailing zeros and a dot as the
        // separator: 3f gives "3", 2.5f gives "2.5" and 0.333f gives "0.33".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    private static float ParseFloat(string text)
    {
        // The invariant culture makes a dot the decimal separator on any machine. Text that does
        // not parse throws FormatException, which Main logs.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static Vector3 ParseVector(string text)
    {
        // A third part is ignored and z is always 0. Text without a comma throws at parts[1].
        string[] parts = text.Split(',');
        return new Vector3(ParseFloat(parts[0]), ParseFloat(parts[1]), 0);
    }
}

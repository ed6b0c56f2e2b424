/*
 * Does the engine's part for a player: builds each scene as it loads, and turns typed commands into
 * taps, drags, messages and frames. Each command is followed by one frame.
 *   load SCENE | wait SECONDS | click PATH | press PATH | release PATH | drag PATH X1 Y1 X2 Y2
 *   type PATH TEXT (keys typed into a text field) | send PATH METHOD [ARG] | show PATH
 * Purchases stay unpaid: send does not deliver buysuccess, which only the activity could call.
 * A PATH runs from a root object's name; a segment #N is the N-th child.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public const float FrameTime = 0.02f;
    static bool listening;

    /// <summary>Opens the first scene.</summary>
    public static void Start()
    {
        if (!listening)
        {
            SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
            listening = true;
        }
        SceneManager.LoadScene("SplashScene");
        Engine.RunFrame(FrameTime);
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "load": SceneManager.LoadScene(arg); break;
            case "wait": Engine.Run(Number(arg)); break;
            case "click": Engine.Click(Find(arg)); break;
            case "press": Engine.PointerDown(Find(arg)); break;
            case "release": Engine.PointerUp(Find(arg)); break;
            case "drag": Engine.Drag(Find(arg), new Vector2(Number(words[2]), Number(words[3])), new Vector2(Number(words[4]), Number(words[5]))); break;
            case "type": Find(arg).GetComponent<Text>().text = string.Join(" ", words.Skip(2)); break;
            case "send" when words[2] == "buysuccess": Debug.Log("The activity answers every purchase unpaid; it never calls buysuccess."); break;
            case "send": GameObject target = Find(arg); Engine.Queue(() => target.SendMessage(words[2], words.Length > 3 ? words[3] : null)); break;
            case "show": Console.Write(Show(arg)); break;
            default: Debug.LogError("Unknown command: " + line); return;
        }
        Engine.RunFrame(FrameTime);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>The object at path, inactive ones too; null when there is none.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject root = Engine.Walk().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0]);
        Transform current = root == null ? null : root.transform;
        foreach (string part in parts.Skip(1))
        {
            if (current == null) break;
            current = part.StartsWith("#") ? current.GetChild(int.Parse(part.Substring(1))) : current.Find(part);
        }
        if (current == null) Debug.LogError("Nothing at " + path);
        return current == null ? null : current.gameObject;
    }

    /// <summary>The subtree under path: each object's active state and what its components hold.</summary>
    public static string Show(string path)
    {
        StringBuilder text = new StringBuilder();
        GameObject go = Find(path);
        if (go != null) Describe(go.transform, 0, text);
        return text.ToString();
    }

    static void Describe(Transform t, int depth, StringBuilder text)
    {
        text.Append(new string(' ', depth * 2)).Append(t.name).Append(t.gameObject.activeSelf ? "" : " (inactive)");
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            string held = Held(c);
            if (held != null) text.Append(" | ").Append(held);
        }
        text.AppendLine();
        foreach (Transform child in t) Describe(child, depth + 1, text);
    }

    static string Held(Component c)
    {
        switch (c)
        {
            case Transform x:
                bool moved = x.position != Vector3.zero || x.localScale != Vector3.one || x.eulerAngles != Vector3.zero;
                return moved ? "at " + x.position + " turned " + x.eulerAngles + " scaled " + x.localScale : null;
            case Text x: return "Text \"" + x.text + "\"" + Tint(x.color);
            case TextMeshProUGUI x: return "Text \"" + x.text + "\"";
            case Image x: return "Image " + (x.sprite == null ? "-" : x.sprite.name) + Tint(x.color);
            case RawImage x: return "RawImage " + (x.texture == null ? "-" : x.texture.name);
            case ScrollRect x: return "ScrollRect " + x.normalizedPosition;
            case Animator x: return "Animator " + (x.history.Count == 0 ? "-" : x.history.Last());
            case ParticleSystem x: return "Particles played " + x.playCount;
            case AudioSource x: return "Audio " + x.clip + (x.isPlaying ? " playing" : "") + (x.mute ? " muted" : "");
            case SkinnedMeshRenderer x: return "Mesh " + (x.material == null ? "-" : x.material.name);
            default: return c.GetType().Name;
        }
    }

    static string Tint(Color color)
    {
        return color.r == 1 && color.g == 1 && color.b == 1 && color.a == 1 ? "" : " " + color;
    }
}

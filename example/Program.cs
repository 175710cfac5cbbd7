using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console host: does Unity's part (scenes, prefabs, frames, touches) and reads typed commands.
/// PlayerPrefs are kept in playerprefs.txt in the working folder.
/// </summary>
public static class Program
{
    static readonly HashSet<GameObject> held = new HashSet<GameObject>();

    public static void Main()
    {
        PlayerPrefs.UseFile("playerprefs.txt");
        Scenes.Register();
        SceneManager.LoadScene("Controller");
        Engine.Run(1);
        Console.WriteLine("Commands: show, prefs, click OBJECT METHOD, drag OBJECT X Y, release OBJECT, wait SECONDS, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try { Command(words); }
            catch (Exception e) { Console.WriteLine(e.InnerException?.Message ?? e.Message); }
        }
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "show":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", " + Time.time.ToString("0.0") + " s, quality " + QualitySettings.GetQualityLevel());
                foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null)) Show(root.transform, "");
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> pref in PlayerPrefs.All) Console.WriteLine(pref.Key + " = " + pref.Value);
                break;
            case "click":
                GameObject button = Find(words, 1);
                string method = words[words.Length - 1];
                MonoBehaviour target = button.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null)
                    ?? throw new ArgumentException(button.name + " has no method " + method);
                target.GetType().GetMethod(method, Type.EmptyTypes).Invoke(target, null);
                Engine.Run(0.1f);
                break;
            case "drag":
                GameObject stick = Find(words, 2);
                PointerEventData finger = new PointerEventData { position = new Vector2(float.Parse(words[words.Length - 2]), float.Parse(words[words.Length - 1])) };
                // The first drag puts the finger down; the next ones move it.
                if (held.Add(stick)) stick.GetComponent<IPointerDownHandler>().OnPointerDown(finger);
                else stick.GetComponent<IDragHandler>().OnDrag(finger);
                Engine.Run(0.1f);
                break;
            case "release":
                GameObject released = Find(words, 0);
                held.Remove(released);
                released.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
                Engine.Run(0.1f);
                break;
            case "wait":
                Engine.Run(float.Parse(words[1]));
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    /// <summary>The active object named by the words from 1 up to the last <paramref name="after"/> ones; a clone answers to its prefab's name.</summary>
    static GameObject Find(string[] words, int after)
    {
        string name = string.Join(" ", words.Skip(1).Take(words.Length - 1 - after));
        return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)"))
            ?? throw new ArgumentException("no active object named " + name);
    }

    static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        if (!g.activeSelf) return;
        string line = indent + g.name;
        if (g.tag != "Untagged") line += " [" + g.tag + "]";
        if (!(t is RectTransform) && t.localPosition != Vector3.zero) line += " at " + t.position;
        if (t.localRotation.y != 0) line += " facing " + (Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI).ToString("0") + "°";
        Text text = g.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        Image image = g.GetComponent<Image>();
        if (image != null && image.sprite != null) line += " sprite " + image.sprite.name;
        Animator anim = g.GetComponent<Animator>();
        if (anim != null && anim.State != "") line += " playing " + anim.State;
        AudioSource sound = g.GetComponent<AudioSource>();
        if (sound != null && sound.Plays > 0) line += " played " + sound.Plays + "x";
        if (sound != null && sound.clip != null) line += " clip " + sound.clip.name;
        foreach (MonoBehaviour off in g.GetComponents<MonoBehaviour>().Where(b => !b.enabled)) line += " (" + off.GetType().Name + " off)";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}

/*
 * The host, as the engine's player would be: it fills the table of scenes, loads the menu, and
 * runs frames on typed commands read from stdin, one a line (listed in the README).
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// End of input and a line that trims to "quit" both leave the loop, and either way PlayerPrefs
    /// are saved once afterwards.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(line);
        PlayerPrefs.Save();
    }

    /// <summary>Loads the menu scene and runs its first frame.</summary>
    public static void Start()
    {
        // Float parsing in Run and the vectors printed by Show use the current culture, so fixing
        // it to invariant keeps "0.5" readable on machines whose locale writes a decimal comma.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The list index is the build index Engine.Load takes: 0 is the menu, and 1 and 2 are the
        // same level builder.
        SceneManager.scenes.Clear();
        SceneManager.scenes.AddRange(new Action[] { Scenes.Menu, Scenes.Level, Scenes.Level });
        // Time scale, mouse, keys and selection are static and outlive scenes, so they are reset
        // before loading.
        Time.timeScale = 1;
        Input.mouseHeld = false;
        Input.keys.Clear();
        EventSystem.current.currentSelectedGameObject = null;
        Engine.Load(0);
        // One frame runs first, so every script's Start has run before the first command.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces collapse, and a blank line gives no words, so FirstOrDefault is null and
        // the line is ignored without an error.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? w[1] : "";
        // Looked up for every command, whatever its verb; Find sees only active objects, so a
        // hidden button fails the click guard and prints the error.
        GameObject target = GameObject.Find(arg);
        switch (w.FirstOrDefault())
        {
            case null:
                return;
            // At 0.02 s a frame, "wait 50" advances one second of game time when timeScale is 1.
            case "wait" when int.TryParse(arg, out int n):
                for (int i = 0; i < n; i++)
                    Engine.Frame();
                return;
            case "click" when target?.GetComponent<Button>() != null:
                // Selection is set before the listeners run, so a listener that reads it sees the
                // clicked button.
                EventSystem.current.currentSelectedGameObject = target;
                target.GetComponent<Button>().onClick.Invoke();
                return;
            case "down" when target != null:
                // An object without the handler is skipped silently rather than reported.
                target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
                return;
            case "up" when target != null:
                target.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
                return;
            // Needs exactly two numbers, which are screen pixels; a press also clears any UI
            // selection.
            case "mouse" when w.Length == 3 && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y):
                Input.mousePosition = new Vector3(x, y, 0);
                Input.mouseHeld = true;
                EventSystem.current.currentSelectedGameObject = null;
                return;
            case "mouseup":
                Input.mouseHeld = false;
                return;
            case "key" when Enum.TryParse(arg, out KeyCode key):
                Input.keys.Add(key);
                return;
            case "keyup" when Enum.TryParse(arg, out KeyCode key):
                Input.keys.Remove(key);
                return;
            case "show":
                Show();
                return;
        }
        // Reached by unknown verbs and by known ones whose guard failed, such as "wait x" or a
        // click on an object that cannot be found.
        Console.WriteLine("error: cannot " + line.Trim());
    }

    /// <summary>Every active Text and Slider with its value; on a level, the player and the containers.</summary>
    static void Show()
    {
        // Walks objects in creation order; a disabled Text is skipped even on an active object.
        foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
        {
            if (go.GetComponent<Text>() is Text text && text.enabled)
                Console.WriteLine(go.name + ": " + text.text);
            if (go.GetComponent<Slider>() is Slider slider)
                Console.WriteLine(go.name + " slider: " + slider.value);
        }
        // Only level scenes have a Player, so on the menu the output ends here.
        GameObject player = GameObject.Find("Player");
        if (player == null)
            return;
        Console.WriteLine("Player at " + player.transform.position);
        // Counts only direct children whose own active flag is set; the names must match the
        // level's root objects, spelling included.
        foreach (string name in new[] { "Enviropment", "Enemies", "Ground", "Clouds" })
            Console.WriteLine(name + " holds " + GameObject.Find(name).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
    }
}

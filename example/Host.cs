// The host's part of the example: typed lines become PlayerInput messages, clicks, pointer hovers
// and frames on the stand-in engine, and the screen is printed as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Host
{
    const string Commands = "commands: Move X Y | Sprint 1|0 | QTE 1|0 | Pause 1|0 | wait SECONDS | call Type.Method | hover NAME";

    // As the build settings list the scenes; the game opens on the title screen, its first frame run.
    public static void Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.Register("TitleScreen", Scenes.TitleScene);
        SceneManager.Register("LevelSelector", Scenes.SelectorScene);
        SceneManager.Register("Level1", () => Scenes.LevelScene(1));
        SceneManager.Register("Level 2", () => Scenes.LevelScene(2));
        SceneManager.LoadScene("TitleScreen");
        Engine.Frame();
    }

    public static string Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "Move":
                    return Input("OnMove", new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                case "Sprint":
                case "QTE":
                case "Pause":
                    return Input("On" + words[0], float.Parse(words[1]));
                case "wait":
                    for (int i = (int)MathF.Round(float.Parse(words[1]) / Engine.FrameTime); i > 0; i--)
                        Engine.Frame();
                    return Screen();
                case "call":
                    return Call(words[1]);
                case "hover":
                    return Hover(string.Join(' ', words.Skip(1)));
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
        }
        return Commands;
    }

    // PlayerInput in "Send Messages" mode: On<Action> to the player object.
    static string Input(string message, object value)
    {
        GameObject.FindGameObjectWithTag("Tatoo")?.SendMessage(message, new InputValue(value));
        Engine.Frame();
        return Screen();
    }

    // What a button's onClick, a context-menu item or an animation event does.
    static string Call(string target)
    {
        string[] parts = target.Split('.');
        MonoBehaviour script = Engine.Active<MonoBehaviour>().FirstOrDefault(s => s.enabled && s.GetType().Name == parts[0]);
        if (script == null)
            return "no active " + parts[0];
        MethodInfo method = script.GetType().GetMethod(parts[parts.Length - 1], Type.EmptyTypes);
        if (method == null)
            return "no public method " + target;
        method.Invoke(script, null);
        Engine.Frame();
        return Screen();
    }

    static string Hover(string name)
    {
        GameObject hovered = Find(name);
        if (hovered == null)
            return "no active " + name;
        hovered.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData(EventSystem.current));
        Engine.Frame();
        return Screen();
    }

    static GameObject Find(string name) => Engine.Active<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);

    static string On(bool value) => value ? "on" : "off";

    public static string Screen()
    {
        List<string> lines = new List<string>
        {
            $"[{SceneManager.GetActiveScene().name}] time {Time.time:F2} s, timeScale {Time.timeScale}, selected: {EventSystem.current?.currentSelectedGameObject?.name ?? "none"}",
            "panels: " + string.Join(", ", Scenes.panels.Where(p => p.activeInHierarchy).Select(p => p.name)),
            "buttons: " + string.Join(", ", Scenes.buttons.Where(b => b.Key.activeInHierarchy).Select(b => $"{b.Key.name} ({b.Value})")),
        };
        lines.AddRange(Engine.Active<TextMeshProUGUI>().Select(t => $"text {t.name}: {t.text}"));
        PlayerController player = Engine.Active<PlayerController>().FirstOrDefault();
        if (player != null)
        {
            Gauge gauge = player.GetComponent<Gauge>();
            Boost boost = player.GetComponent<Boost>();
            DynamicCamera view = Engine.Active<DynamicCamera>().First();
            EagleHeighBase eagle = Engine.Active<EagleHeighBase>().First();
            lines.Add($"player {player.transform.position} speed {player.currentSpeed:F2} {(player.isBall ? "ball" : "on foot")}, " +
                $"{(player.controller.isGrounded ? "grounded" : "in the air")}; gauge {gauge.currentBalance:F1}/{gauge.maxBalance:F0} " +
                $"(slider {gauge.balanceSlider.value:F1}); boost {On(boost.speedBoostActive)}; QTE prompt {On(Find("QTEPrompt") != null)}, perfect {On(Find("QTEPerfect") != null)}");
            lines.Add($"camera fov {view.GetComponent<Camera>().fieldOfView:F1}, distance {(view.transform.position - player.transform.position).magnitude:F2}, " +
                $"speed lines {view.speedLineParticle.emissionRate:F1}; dust {Engine.Active<DustRun>().First().dustParticle.emissionRate:F1}");
            lines.Add($"eagle {eagle.transform.position} attack {On(eagle.eagleAnimator[0].GetBool("isAttack"))}, VitesseMin {eagle.VitesseMin:F1}");
            lines.Add($"level generator: {Engine.Active<LevelGenerator>().First().transform.childCount} placed");
        }
        return string.Join(Environment.NewLine, lines);
    }
}

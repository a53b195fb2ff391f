using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// The host: loads build index 0, then plays typed commands, one a line, as the player's touches
/// and keys, and after each wait prints one line of what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var shown = Run(line);
            if (shown != null)
                Console.WriteLine(shown);
        }
    }

    public static void Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Level.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static string Run(string command)
    {
        var w = command.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return null;
        switch (w.Length == 2 ? w[0] : "")
        {
            case "stick":
                var stick = Object.FindObjectOfType<FixedJoystick>();
                if (stick)
                    stick.Horizontal = float.Parse(w[1]);
                return null;
            case "key":
                Input.Press(w[1]);
                return null;
            case "tap":
                Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == w[1])?.onClick();
                return null;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(w[1]) / Time.fixedDeltaTime); i > 0; i--)
                    Engine.Frame();
                return Show();
        }
        return "unknown command: " + command;
    }

    static string At(Component c) => $"({c.transform.position.x:0.00},{c.transform.position.y:0.00})";

    public static string State(Component c) => c.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name;

    static string Shown(GameObject g) => g.activeSelf ? "shown" : "hidden";

    public static string Show()
    {
        var p = Object.FindObjectOfType<PlayerController>();
        var ui = UiManager.instance;
        var icons = Enumerable.Range(0, 3).Count(i => ui.healthbar.transform.GetChild(i).gameObject.activeSelf);
        var bombs = Object.FindObjectsOfType<Bomb>().Select(b => At(b) + " " + State(b));
        var enemies = Object.FindObjectsOfType<EnemyController>().Select(e => $"{e.gameObject.name} {At(e)} {e.Health:0.##} {State(e)}");
        var tombs = Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "mubei(Clone)");
        var open = Object.FindObjectOfType<chukou>().GetComponent<Animator>().GetBool("open");
        return $"t={Time.time:0.00} level={SceneManager.GetActiveScene().buildIndex + 1} player={At(p)} {(p.transform.eulerAngles.y == 180 ? "left" : "right")}"
            + $" health={icons} coins={NewBehaviourScript.Curr} bombs=[{string.Join(", ", bombs)}] enemies=[{string.Join(", ", enemies)}] tombs={tombs}"
            + $" boss={ui.booshealthbar.value:0.##}/{ui.booshealthbar.maxValue:0.##} door={(open ? "open" : "closed")} pause={Shown(ui.panel)}"
            + $" gameover={Shown(ui.gameover)} controls={Shown(ui.jump)}";
    }
}

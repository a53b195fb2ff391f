using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// An on-screen button, as the scene wires it: a tap calls onClick while the button is shown.
/// </summary>
public class Button : MonoBehaviour
{
    public Action onClick;
}

/// <summary>
/// The host's part of the level: the engine scene, built in code. The build list holds it twice.
/// </summary>
public static class Level
{
    public static void Register()
    {
        LayerMask.names = new[] { "Default", "ground", "Player", "boom", "people" };
        var people = LayerMask.NameToLayer("people");
        Physics2D.IgnoreLayerCollision(people, people);
        Physics2D.IgnoreLayerCollision(people, LayerMask.NameToLayer("Default"));
        SceneManager.buildList = new List<Action> { Build, Build };
    }

    static GameObject Obj(string name, float x, float y, Transform parent = null, string tag = "Untagged", string layer = "Default")
    {
        var g = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static GameObject Box(GameObject g, float w, float h, bool trigger = false, float up = 0)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        box.offset = new Vector2(0, up);
        return g;
    }

    static AnimationClip Clip(string name, float length, string next = null, int layer = 0, string show = null, params (float, string)[] events) =>
        new AnimationClip { name = name, length = length, next = next, layer = layer, show = show, events = new List<(float, string)>(events) };

    static AnimatorController Anim(GameObject g, params AnimationClip[] states)
    {
        var c = new AnimatorController { states = new List<AnimationClip>(states) };
        g.AddComponent<Animator>().controller = c;
        return c;
    }

    static GameObject Button(string name, Action onClick, Transform parent = null)
    {
        var g = Obj(name, 0, 0, parent);
        g.AddComponent<Button>().onClick = onClick;
        return g;
    }

    static GameObject Effect(string name)
    {
        var g = Obj(name, 0, 0);
        g.AddComponent<FallEffect>();
        Anim(g, Clip("play", 0.3f, events: (0.3f, "Finish")));
        g.SetActive(false);
        return g;
    }

    static void Build()
    {
        Box(Obj("ground", 29, -0.5f, layer: "ground"), 76, 1);
        Box(Obj("wall", 65, 2, layer: "ground"), 1, 6);
        Box(Obj("step", 9, 0.4f, layer: "ground"), 2, 0.8f);

        var bomb = Box(Obj("bomb", 0, 0, null, "bomb", "boom"), 0.5f, 0.5f);
        bomb.AddComponent<Rigidbody2D>();
        Anim(bomb, Clip("flash", 0.2f), Clip("boom", 0.4f, events: new[] { (0.1f, "Explotion"), (0.4f, "Destorythis") }), Clip("mie", 1))
            .transitions.Add(("flash", "boom", a => a.GetBool("boom")));
        var b = bomb.AddComponent<Bomb>();
        b.waittime = 1.5f;
        b.boomfroce = 5;
        b.radius = 1.5f;
        b.layer = LayerMask.GetMask("Player", "people", "boom");
        bomb.SetActive(false);

        var player = Box(Obj("player", 0, 0.5f, null, "Player", "Player"), 0.8f, 1);
        player.AddComponent<Rigidbody2D>();
        Anim(player, Clip("ground", 1), Clip("air", 1), Clip("land", 0.2f, "ground", events: (0, "landFx")), Clip("dead", 1),
                Clip("empty", 1, layer: 1), Clip("Hit", 0.5f, "empty", 1))
            .transitions.AddRange(new (string, string, Func<Animator, bool>)[]
            {
                (null, "dead", a => a.GetBool("IsDead")), ("ground", "air", a => !a.GetBool("ground")),
                ("air", "land", a => a.GetBool("ground")), (null, "Hit", a => a.ConsumeTrigger("Hit"))
            });
        var p = player.AddComponent<PlayerController>();
        p.groundCheck = Obj("groundCheck", 0, -0.5f, player.transform).transform;
        p.checkRadius = 0.1f;
        p.groundlayer = LayerMask.GetMask("ground");
        p.jumpEffect = Effect("jumpEffect");
        p.fallfx = Effect("fallfx");
        p.bombPrefab = bomb;
        p.speed = 5;
        p.jumpforce = 11;
        p.attackRate = 0.5f;
        player.AddComponent<animtor>();

        var ui = Obj("UI", 0, 0).AddComponent<UiManager>();
        ui.healthbar = Obj("healthbar", 0, 0);
        for (int i = 0; i < 3; i++)
            Obj("icon", i, 0, ui.healthbar.transform);
        ui.panel = Obj("panel", 0, 0);
        Button("resume", ui.huifu, ui.panel.transform);
        ui.panel.SetActive(false);
        ui.gameover = Obj("gameover", 0, 0);
        ui.gameover.SetActive(false);
        ui.jump = Button("jump", p.buttonjump);
        ui.attack = Button("attack", p.Attack);
        ui.fxObject = Obj("stick", 0, 0);
        ui.fxObject.AddComponent<FixedJoystick>();
        ui.booshealthbar = Obj("bossbar", 0, 0).AddComponent<Slider>();
        Button("pause", ui.zanting);
        Obj("GameManager", 0, 0).AddComponent<GameManager>();

        foreach (var (x, y) in new[] { (3, 0.5f), (9, 1.3f), (28, 0.5f) })
            Box(Obj("coin", x, y), 0.5f, 0.5f, true).AddComponent<Coin>();

        var spike = Box(Obj("spike", 49, 0.25f), 1, 0.5f, true);
        spike.AddComponent<SpikeTrap>();
        Box(Obj("HitPoint", 0, 0.25f, spike.transform), 1, 1, true).AddComponent<HitPoint>().force = 4;
        spike.transform.GetChild(0).gameObject.SetActive(false);
        Anim(spike, Clip("idle", 1), Clip("stand", 0.5f, show: "HitPoint", events: new[] { (0.3f, "Disablebox"), (0.5f, "Destor") }))
            .transitions.Add((null, "stand", a => a.ConsumeTrigger("stand")));

        var hidden = Box(Obj("hidden", 32, 0.25f), 1, 0.5f, true);
        hidden.AddComponent<Animator>();
        var trap = hidden.AddComponent<yincang>();
        trap.time = 0.5f;
        trap.box = Box(Obj("hiddenspike", 0, 0), 1.5f, 1.5f, true);
        trap.box.AddComponent<yincangdamage>().destorytime = 0.5f;
        trap.box.SetActive(false);

        var tomb = Obj("mubei", 0, 0);
        tomb.SetActive(false);
        Enemy<guangtou>(25, 4, Clip("skill", 0.4f, "run", show: "HitPoint"), tomb).transform.GetChild(1).GetComponent<HitPoint>().bombAvitable = true;
        Enemy<huanggua>(40, 4, Clip("skill", 0.4f, "run", events: (0.2f, "Setoff")), tomb);
        var boss = Enemy<whale>(55, 4, Clip("skill", 0.4f, "run", events: (0.2f, "Grow")), tomb);
        boss.isboos = true;
        boss.fangda = 1.2f;
        boss.scaleTarget = boss.transform;

        Box(Obj("exit", 62, 1), 1, 2, true).AddComponent<Animator>().gameObject.AddComponent<chukou>();
        Box(Obj("door", -3, 1), 1, 2, true).AddComponent<Animator>().gameObject.AddComponent<wuanydoor>();
    }

    // An enemy with its alert sign (child 0), its HitPoint in front (child 1) and its patrol points.
    static T Enemy<T>(float x, float health, AnimationClip skill, GameObject tomb) where T : EnemyController, new()
    {
        var g = Box(Box(Obj(typeof(T).Name, x, 0.5f, null, "people", "people"), 1, 1), 8, 1.4f, true, 0.25f);
        g.AddComponent<Rigidbody2D>();
        var sign = Obj("sign", 0, 1.5f, g.transform);
        Anim(sign, Clip("alert", 0.6f));
        sign.SetActive(false);
        Box(Obj("HitPoint", 0.8f, 0, g.transform), 1, 1, true).AddComponent<HitPoint>().force = 5;
        g.transform.GetChild(1).gameObject.SetActive(false);
        Func<string, Func<Animator, bool>> on = t => a => !a.GetBool("death") && a.ConsumeTrigger(t);
        Anim(g, Clip("idle", 1, "run"), Clip("run", 1), Clip("attack", 0.4f, "run", show: "HitPoint"), skill, Clip("hit", 0.3f, "run"), Clip("dead", 1))
            .transitions.AddRange(new (string, string, Func<Animator, bool>)[]
            {
                (null, "dead", a => a.GetBool("death")), (null, "attack", on("attack")), (null, "skill", on("skill")),
                (null, "hit", on("hit")), ("run", "idle", a => a.GetInteger("state") == 0)
            });
        var e = g.AddComponent<T>();
        e.pointA = Obj(g.name + "A", x - 3, 0.5f).transform;
        e.pointB = Obj(g.name + "B", x + 3, 0.5f).transform;
        e.Speed = 3;
        e.Health = health;
        e.waittime = 1;
        e.attackRate = 2;
        e.attack = 1.5f;
        e.skillattack = 1.2f;
        e.mubei = tomb;
        return e;
    }
}

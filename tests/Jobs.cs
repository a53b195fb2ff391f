/*
 * Drives the game through Program, which takes typed commands such as "stick 1", "wait 0.4", "key
 * J" or "tap jump" and returns a status text. Each test reads that text, or finds scene objects
 * with Unity's lookup calls, to check movement, bombs, enemies, traps, doors and the UI. xUnit
 * builds a new instance for each test, so the constructor resets saved health and time scale and
 * restarts the level before every fact. The tests share static Unity state such as PlayerPrefs,
 * Time.timeScale and the loaded scene, so the assembly attribute turns off parallel runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the level as the program does and plays typed commands.
public class Jobs
{
    public Jobs()
    {
        // Health is saved before Start so the level begins with 3, and timeScale is reset in case
        // pausing left time stopped.
        PlayerPrefs.SetFloat("Health", 3);
        Time.timeScale = 1;
        Program.Start();
    }

    /// <summary>
    /// Runs the commands in order and returns only the last one's text, or null when none are
    /// given.
    /// </summary>
    static string Run(params string[] commands)
    {
        string shown = null;
        foreach (var command in commands)
            shown = Program.Run(command);
        return shown;
    }

    /// <summary>
    /// Looked up on every access rather than cached, so it follows objects replaced by a restart or
    /// level load.
    /// </summary>
    static PlayerController Player => Object.FindObjectOfType<PlayerController>();
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static Bomb[] Bombs => Object.FindObjectsOfType<Bomb>();
    /// <summary>
    /// The y of 0.5 is the height the player settles at on the ground in these tests, and z becomes
    /// 0.
    /// </summary>
    static void Put(Component c, float x) => c.transform.position = new Vector3(x, 0.5f);

    /// <summary>
    /// 4 is the full health that the status text and the boss bar show for these enemies.
    /// </summary>
    static void Kill<T>() where T : EnemyController => ((IDamageable)Find<T>()).GetHit(4);

    [Fact]
    public void StickWalksBothWaysFacingTheWayItWalks()
    {
        // After 0.4 s at stick 1 the player is near x 2, so it walks at about 5 units a second.
        // "wait 0" is used only to read the facing word.
        Run("stick 1", "wait 0.4");
        Assert.InRange(Player.transform.position.x, 1.8f, 2.1f);
        Assert.Contains(" right ", Run("wait 0"));
        Run("stick -1", "wait 0.4");
        Assert.InRange(Player.transform.position.x, -0.2f, 0.2f);
        Assert.Contains(" left ", Run("wait 0"));
    }

    [Fact]
    public void JumpsOnlyFromTheGroundWithItsEffects()
    {
        // The tap comes while the key's jump is still rising, and the player is back at 0.5 by 0.6
        // s, so the press in the air did not add height.
        Run("key Jump", "wait 0.1", "tap jump", "wait 0.1");
        Assert.True(Player.transform.position.y > 1.2f);
        Assert.True(Player.jumpEffect.activeSelf);
        Run("wait 0.5");
        Assert.Equal(0.5f, Player.transform.position.y, 2);
        Assert.False(Player.jumpEffect.activeSelf);
        Assert.True(Player.fallfx.activeSelf);
        Run("wait 0.4");
        Assert.False(Player.fallfx.activeSelf);
        Run("tap jump", "wait 0.1");
        Assert.True(Player.transform.position.y > 1.2f);
    }

    [Fact]
    public void DropsBombsWithJAndTheButtonAfterTheCooldown()
    {
        // Both the second J and the button come within 0.2 s of the first drop and are refused; a
        // tap 0.4 s after it succeeds.
        Run("key J", "wait 0.2", "key J", "tap attack", "wait 0.2");
        Assert.Single(Bombs);
        Run("wait 0.2", "tap attack", "wait 0.02");
        Assert.Equal(2, Bombs.Length);
    }

    [Fact]
    public void BombBlastPushesHurtsRelightsAndGoes()
    {
        // Walking right for 0.2 s between the two drops keeps the bombs apart, so only one is lit
        // when the other is turned off.
        Run("key J", "wait 0.5", "stick 1", "wait 0.2", "key J", "stick 0", "wait 0.04");
        var (lit, defused) = (Bombs[0], Bombs[1]);
        defused.Turnoff();
        var guangtou = Find<guangtou>();
        Run("wait 0.84");
        Assert.Equal("boom", Program.State(lit));
        // The lit bomb is at "boom" about 1.58 s after its drop, and the guangtou is placed 0.8 to
        // its right inside the blast.
        Put(guangtou, lit.transform.position.x + 0.8f);
        Run("wait 0.1");
        Assert.Equal(2, Player.Health);
        Assert.Equal(0, guangtou.Health);
        Assert.True(Player.transform.position.y > 0.6f);
        Assert.Equal("flash", Program.State(defused));
        Assert.Equal(LayerMask.NameToLayer("boom"), defused.gameObject.layer);
        Run("wait 0.4");
        Assert.DoesNotContain(lit, Bombs);
    }

    [Fact]
    public void EnemyPatrolsWithAPauseAtEachPointAndRaisesItsSign()
    {
        var guangtou = Find<guangtou>();
        // The guangtou stands idle at 25 and later at 28, still at 28 0.6 s on, so it pauses at
        // each patrol point.
        Assert.Contains("guangtou (25.00,0.50) 4 idle", Run("wait 0.8"));
        Assert.Contains("guangtou (28.00,0.50) 4 idle", Run("wait 1.3"));
        Assert.Contains("guangtou (28.00,0.50) 4 idle", Run("wait 0.6"));
        Run("wait 1");
        Assert.InRange(guangtou.transform.position.x, 22, 27.5f);
        // The sign is the enemy's first child; it appears when the player is 4 units away and goes
        // out 0.6 s later.
        var sign = guangtou.transform.GetChild(0).gameObject;
        Assert.False(sign.activeSelf);
        Put(Player, guangtou.transform.position.x - 4);
        Run("wait 0.1");
        Assert.True(sign.activeSelf);
        Run("wait 0.6");
        Assert.False(sign.activeSelf);
    }

    [Fact]
    public void EnemyChasesAndAttacksKnockingThePlayerAway()
    {
        Put(Player, 22);
        Run("wait 0.5");
        // Within 0.5 s the guangtou closes in on the player at 22; its attack costs one health and
        // pushes the player left.
        Assert.InRange(Find<guangtou>().transform.position.x, 23, 24.5f);
        Assert.Contains("attack", Run("wait 0.2"));
        Assert.Equal(2, Player.Health);
        Assert.True(Player.transform.position.x < 21.8f);
        Run("wait 0.5");
        Assert.Equal(2, Player.Health);
    }

    [Fact]
    public void EachEnemyDealsWithABombInItsOwnWay()
    {
        // Drops a bomb 3 units left of the enemy, keeps the newest one, then moves the player back
        // to 0 so only the enemy reacts.
        Bomb Drop(EnemyController enemy)
        {
            Put(Player, enemy.transform.position.x - 3);
            Run("key J", "wait 0.02");
            var bomb = Bombs.Last();
            Put(Player, 0);
            Run("wait 1");
            return bomb;
        }
        Assert.True(Drop(Find<guangtou>()).transform.position.x < 21);
        var blownOut = Drop(Find<huanggua>());
        Assert.Equal("mie", Program.State(blownOut));
        Assert.DoesNotContain(Drop(Find<whale>()), Bombs);
        // The whale's health falls from 4 to 4.8 and its scale becomes 1.2 after it takes the
        // bomb.
        Assert.Equal(4.8f, Find<whale>().Health, 3);
        Assert.Equal(1.2f, Find<whale>().transform.localScale.x, 3);
        Run("wait 3");
        Assert.Contains(blownOut, Bombs);
    }

    [Fact]
    public void DeadEnemiesTurnToTombstonesAndTheLastOpensTheExit()
    {
        // Status at 0.9 s still shows no tombstones, and at 1.1 s it shows ten.
        Run("wait 1.5");
        Kill<guangtou>();
        Kill<huanggua>();
        var shown = Run("wait 0.9");
        Assert.Contains("0 dead", shown);
        Assert.Contains("tombs=0", shown);
        Assert.Contains("tombs=10", Run("wait 0.2"));
        Assert.Contains("door=closed", Run("wait 0"));
        Kill<whale>();
        Assert.Contains("door=open", Run("wait 0.02"));
    }

    [Fact]
    public void EnemyKillsThePlayerAndTheGameIsOver()
    {
        // Start runs a second time so the level reads the lowered saved health.
        PlayerPrefs.SetFloat("Health", 1);
        Program.Start();
        Assert.Contains("health=1", Run("wait 0"));
        Put(Player, 22);
        var shown = Run("wait 0.8");
        Assert.True(Player.Death);
        Assert.Contains("health=0", shown);
        Assert.Contains("gameover=shown controls=hidden", shown);
        var huanggua = Find<huanggua>();
        Put(Player, 38);
        Run("wait 0.5");
        // A dead player no longer ends up in the huanggua's attack list.
        Assert.Empty(huanggua.attacklist);
    }

    [Fact]
    public void BossBarFollowsTheWhale()
    {
        Find<whale>().GetHit(1);
        Assert.Contains("boss=3/4", Run("wait 0.02"));
    }

    [Fact]
    public void CoinsAreCounted()
    {
        // The counter is static, so the count taken before the walk is the baseline.
        var coins = NewBehaviourScript.Curr;
        Run("stick 1", "wait 0.7");
        Assert.Equal(coins + 1, NewBehaviourScript.Curr);
        Assert.Equal(2, Object.FindObjectsOfType<Coin>().Length);
    }

    [Fact]
    public void SpikeTrapSpringsHurtsThenGoes()
    {
        Put(Player, 48.2f);
        Run("wait 0.4");
        Assert.Equal(2, Player.Health);
        // Right after it springs, the trap's collider is off so it cannot hurt twice.
        Assert.False(Find<SpikeTrap>().GetComponent<BoxCollider2D>().enabled);
        Run("wait 0.2");
        Assert.Null(Find<SpikeTrap>());
    }

    [Fact]
    public void HiddenTrapSpikesAfterItsDelayThenGoes()
    {
        Put(Player, 32);
        Run("wait 0.4");
        // No damage at 0.4 s, a hit by 0.6 s, and the trap is gone by 1.1 s.
        Assert.Equal(3, Player.Health);
        Run("wait 0.2");
        Assert.Equal(2, Player.Health);
        Assert.NotNull(Find<yincangdamage>());
        Run("wait 0.5");
        Assert.Null(Find<yincangdamage>());
    }

    [Fact]
    public void DoorsSaveHealthAndLoadTheNextLevel()
    {
        Put(Player, 62);
        // With all enemies alive, the exit at 62 leaves the level at 1.
        Assert.Contains("level=1", Run("wait 0.1"));
        Put(Player, -1.5f);
        Player.GetHit(1);
        Run("stick -1", "wait 1");
        // Health lost in level 1 carries over, and the player starts at (0, 0.5) facing right.
        Assert.Contains("level=2 player=(0.00,0.50) right health=2", Run("wait 0"));
        Assert.Same(Find<UiManager>(), UiManager.instance);
        Kill<guangtou>();
        Kill<huanggua>();
        Kill<whale>();
        Put(Player, 62);
        Assert.Contains("level=2", Run("wait 0.1"));
    }

    [Fact]
    public void PauseStopsTimeAndSwapsTheControls()
    {
        Run("key J", "tap pause");
        // Three paused seconds leave the bomb flashing, and it goes off within 2 s of resuming.
        Assert.Contains("pause=shown gameover=hidden controls=hidden", Run("wait 3"));
        Assert.Equal("flash", Program.State(Bombs[0]));
        Run("tap resume");
        Assert.Contains("pause=hidden gameover=hidden controls=shown", Run("wait 2"));
        Assert.Empty(Bombs);
    }

    [Fact]
    public void PlayerHealthStaysWithinTheBarAndHitsWhileHurtAreIgnored()
    {
        // A negative hit is held to the bar's 3, a second hit 0.02 s after the first is ignored,
        // and 5 damage stops at 0.
        Player.GetHit(-2);
        Assert.Equal(3, Player.Health);
        Run("wait 0.6");
        Player.GetHit(1);
        Run("wait 0.02");
        Player.GetHit(1);
        Assert.Equal(2, Player.Health);
        Run("wait 0.6");
        Player.GetHit(5);
        Assert.Equal(0, Player.Health);
    }

    [Fact]
    public void EnemyFollowsTheNearestTarget()
    {
        var guangtou = Find<guangtou>();
        Put(Player, 22);
        Run("wait 0.1");
        Assert.Same(Player.transform, guangtou.Point);
        Run("key J", "wait 0.02");
        Put(Player, 21.5f);
        Run("wait 0.1");
        // The bomb dropped at 22 is nearer than the player at 21.5, so it becomes the target.
        Assert.Same(Bombs[0].transform, guangtou.Point);
    }

    /// <summary>
    /// "jump" has no verb that Run knows, so it returns an error text instead of acting.
    /// </summary>
    [Fact]
    public void UnknownCommandIsSaid() => Assert.Equal("unknown command: jump", Program.Run("jump"));
}

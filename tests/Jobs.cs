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
        PlayerPrefs.SetFloat("Health", 3);
        Time.timeScale = 1;
        Program.Start();
    }

    static string Run(params string[] commands)
    {
        string shown = null;
        foreach (var command in commands)
            shown = Program.Run(command);
        return shown;
    }
    static PelayerCorlerl Player => Object.FindObjectOfType<PelayerCorlerl>();

    [Fact]
    public void StickWalksBothWaysFacingTheWayItWalks()
    {
        Run("stick 1", "wait 0.4");
        Assert.InRange(Player.transform.position.x, 1.8f, 2.1f);
        Assert.Contains(" right ", Run("wait 0"));
        Run("stick -1", "wait 0.4");
        Assert.InRange(Player.transform.position.x, -0.2f, 0.2f);
        Assert.Contains(" left ", Run("wait 0"));
    }
}

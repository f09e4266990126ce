/*
 * Checks GameManager's scoring rule by calling NoteHit and NoteMissed directly, with thresholds of
 * 4 and 8. The expected pairs show 100 points times the multiplier per hit, the multiplier rising
 * on the hit that reaches the threshold, and a miss setting it back to 1.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
    static (int, int) Hit(GameManager manager, int times)
    {
        for (int i = 0; i < times; i++)
        {
            manager.NoteHit();
        }
        return (manager.currentMultiplier, manager.currentScore);
    }

    [Fact]
    public void MultiplierStepsAtThresholdsAndAMissResetsIt()
    {
        Engine.Register("Rule", () => new GameObject("GameManager").AddComponent<GameManager>().multiplierThresholds = new[] { 4, 8 });
        Engine.Start("Rule");
        Engine.Step();
        var manager = GameManager.instance;

        Assert.Equal((1, 300), Hit(manager, 3));
        Assert.Equal((2, 500), Hit(manager, 1));
        Assert.Equal((2, 900), Hit(manager, 2));
        manager.NoteMissed();
        Assert.Equal((1, 1200), Hit(manager, 3));
        Assert.Equal((2, 1400), Hit(manager, 1));
        Assert.Equal((2, 2800), Hit(manager, 7));
        // After the miss, hit 4 steps up to x2 (1400). Hits 5–11 run at x2 (2800), and hit 12, the
        // eighth since the step, lifts the multiplier to x3 and adds 300. The count therefore
        // restarts at each step.
        Assert.Equal((3, 3100), Hit(manager, 1));
        Assert.Equal((3, 3700), Hit(manager, 2));
    }
}

/*
 * xUnit tests that drive the combat HUD script frame by frame through the stub's static world. The
 * constructor empties the ped list and places a new player at the origin, so Handle indices
 * restart in each test. Frames advances game time 40 ms per tick and returns only the last tick's
 * draws. ShootAndDraw fires one player shot and joins the captions drawn on the second frame after
 * it.
 */
using System.Drawing;
using System.Linq;
using GTA;
using GTA.Math;
using Xunit;

public class CombatHUDTests
{
    /// <summary>
    /// Y = 10 puts targets in front of the stub camera, so their text lands on screen.
    /// </summary>
    private Vector3 ahead = new Vector3 { Y = 10 };
    private Ped player;
    private GTAV_CombatHUD script;

    public CombatHUDTests()
    {
        World.Peds.Clear();
        player = Game.Player.Character = new Ped(new Vector3());
        script = new GTAV_CombatHUD();
    }

    private UIText[] Frames(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            UIText.Drawn.Clear();
            Game.GameTime += 40;
            script.RaiseTick();
        }
        return UIText.Drawn.ToArray();
    }

    private string ShootAndDraw(Ped ped, int damage)
    {
        player.Shoot(ped, damage);
        return string.Join(" ", Frames(2).Select(text => text.Caption));
    }

    [Fact]
    public void PedThePlayerKillsGetsOneRisingFadingReward()
    {
        // A kill by someone other than the player must draw nothing, which Single checks.
        new Ped(ahead).Shoot(new Ped(ahead), 100);
        player.Shoot(new Ped(ahead), 100);
        UIText first = Frames(2).Single();
        UIText later = Frames(10).Single();

        Assert.Equal("+100", first.Caption);
        Assert.Equal(Color.Yellow.ToArgb(), first.Color.ToArgb());
        Assert.True(later.Position.Y < first.Position.Y && later.Color.A < first.Color.A);
        // By now 42 frames, 1640 ms past the first draw, have run, which is beyond the 1500 ms
        // fade.
        Assert.Empty(Frames(30));
    }

    [Fact]
    public void KillsInARowRaiseTheRewardUntilTheStreakEnds()
    {
        ShootAndDraw(new Ped(ahead), 100);
        Assert.Equal("+200", ShootAndDraw(new Ped(ahead), 100));
        Assert.Equal("+300", ShootAndDraw(new Ped(ahead), 100));
        // 125 frames are 5000 ms of game time without a kill, and after that the reward is back to
        // +100.
        Frames(125);
        Assert.Equal("+100", ShootAndDraw(new Ped(ahead), 100));
    }

    [Fact]
    public void EachShotOfThePlayerShowsItsDamageOnce()
    {
        Ped ped = new Ped(ahead);
        Assert.Equal("", ShootAndDraw(ped, 20));

        // Shots count only while IsShooting is set, so the earlier 20 damage drew nothing.
        player.IsShooting = true;
        Assert.Equal("10", ShootAndDraw(ped, 30));
        // Alpha is reset to 255 so that only the colour is compared, not the fade.
        Assert.Equal(Color.Red.ToArgb(), Color.FromArgb(255, UIText.Drawn[0].Color).ToArgb());
        // The earlier number is still fading when the second appears, so both captions show.
        Assert.Equal("10 25", ShootAndDraw(ped, 25));
    }
}

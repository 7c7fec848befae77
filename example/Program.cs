// The start: plays the script host's part on the stand-in in stubs/.
using System;
using GTA;
using GTA.Math;

public static class Program
{
    public static void Main()
    {
        Ped player = Game.Player.Character = new Ped(new Vector3());
        // Three targets 10 to 12 units ahead, to the left, centre and right, so their text falls
        // inside the 1280 by 720 stub screen.
        Ped[] peds = { new Ped(new Vector3 { X = -2, Y = 10 }), new Ped(new Vector3 { Y = 12 }), new Ped(new Vector3 { X = 2, Y = 10 }) };
        GTAV_CombatHUD script = new GTAV_CombatHUD();

        for (int frame = 1; frame <= 100; ++frame)
        {
            Game.GameTime += 40;
            player.IsShooting = frame % 10 == 0 && frame <= 40;
            // Frames 10 and 20 hit peds[0] for 30 each, leaving it at 40 health. Frame 30 picks
            // peds[1] (30 / 10 - 2) and frame 40 picks peds[2], and each of those shots kills with
            // 100.
            if (player.IsShooting)
                player.Shoot(peds[frame < 30 ? 0 : frame / 10 - 2], frame < 30 ? 30 : 100);

            script.RaiseTick();
            if (frame % 5 == 0)
                foreach (UIText text in UIText.Drawn)
                    Console.WriteLine("{0} ms: {1} at {2}, {3}", Game.GameTime, text.Caption, text.Position, text.Color);
            // Emptying the list keeps each printed batch to a single frame's draws.
            UIText.Drawn.Clear();
        }
    }
}

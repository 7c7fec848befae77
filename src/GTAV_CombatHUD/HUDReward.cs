/*
 * Floating text that rises from a world position and fades out over 1500 ms of game time.
 * UpdateStatus is meant to run once a frame: the first call starts the timer, and every call lifts
 * the text 0.01 units and draws it only while time is left and the point projects onto the screen.
 */
using GTA;
using GTA.Math;
using System.Drawing;

public class HUDReward
{
    private Vector3 position;
    private Color color;
    private GTA.Font font;
    private Timer timer = new Timer(1500);

    public string Text { get; set; }
    public bool Display { get; set; } = true;
    public Ped Ped { get; }

    public HUDReward(string text, Ped ped, Vector3 position, Color color, GTA.Font font)
    {
        Text = text;
        Ped = ped;
        this.position = position;
        this.color = color;
        this.font = font;
    }

    public void UpdateStatus(out bool isOnScreen)
    {
        if (!timer.Enabled)
            timer.Start();

        position.Z += 0.01f;
        int timeLeft = timer.Waiter - Game.GameTime;
        Point point = UI.WorldToScreen(position);
        isOnScreen = timeLeft > 0 && point != Point.Empty;
        if (isOnScreen)
            new UIText(Text, point, 0.7f, Color.FromArgb(255 * timeLeft / 1500, color), font, true).Draw();
    }
}

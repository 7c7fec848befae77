/*
 * A one-shot countdown in game time: Start sets Enabled and stores the deadline, GameTime plus
 * interval, without checking for expiry.
 */
using GTA;

public class Timer
{
    private int interval;

    public bool Enabled { get; set; }
    public int Waiter { get; private set; }

    public Timer(int interval)
    {
        this.interval = interval;
    }

    public void Start()
    {
        Enabled = true;
        Waiter = Game.GameTime + interval;
    }
}

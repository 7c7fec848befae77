/*
 * A reward whose text is the damage dealt, starting at the ped's position.
 */
using GTA;
using System.Drawing;

public class HUDImpact : HUDReward
{
    public HUDImpact(int damage, Ped ped, Color color, GTA.Font font)
        : base(damage.ToString(), ped, ped.Position, color, font)
    {
    }
}

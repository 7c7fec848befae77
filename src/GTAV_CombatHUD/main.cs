/*
 * Draws floating combat text over peds on every game tick: reward text above peds the player has
 * killed, and damage numbers above peds the player has hit. Draw expires and updates the kill
 * rewards, then MonitorPeds scans every ped to queue new rewards and impacts, and MonitorImpact
 * updates and prunes the impact list. deadPeds remembers rewarded corpses so each kill is rewarded
 * once, and each hit ped's health is cached between hits.
 */
using System;
using GTA;
using GTA.Math;
using GTA.Native;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;

public class GTAV_CombatHUD : Script
{
    private Timer timer;

    private List<Ped> deadPeds;
    private List<HUDReward> activeHUDText;
    private List<HUDImpact> activeHUDImpact;

    private List<KeyValuePair<Ped, Vector3>> localPedsLastPos;
    private List<KeyValuePair<Ped, int>> localPedsLastHealth;

    private int _lastKillCount;

    public GTAV_CombatHUD()
    {
        Tick += OnTick;
        timer = new Timer(5000);
        deadPeds = new List<Ped>();
        activeHUDText = new List<HUDReward>();
        activeHUDImpact = new List<HUDImpact>();
        localPedsLastPos = new List<KeyValuePair<Ped, Vector3>>();
        localPedsLastHealth = new List<KeyValuePair<Ped, int>>();
    }

    private void OnTick(object sender, EventArgs e)
    {
        Draw();
    }

    public void Draw()
    {
        // The timer is started only by a multi-kill, so clearing the list once game time passes
        // timer.Waiter ends a combined reward display.
        if (timer.Enabled && Game.GameTime > timer.Waiter)
        {
            activeHUDText.Clear();
            timer.Enabled = false;
        }

        for (int i = 0; i < activeHUDText.Count; ++i)
        {
            // When two or more rewards are active and one was added since the last tick, only the
            // newest stays visible and shows 100 per active kill; for example, three kills show
            // +300 and the other two entries are hidden.
            if (activeHUDText.Count > 1)
            {
                if (activeHUDText.Count > _lastKillCount)
                {
                    if (i == activeHUDText.Count - 1)
                    {
                        activeHUDText[i].Text = string.Format("+{0}", 100 * activeHUDText.Count);
                        _lastKillCount = activeHUDText.Count();
                        if (!timer.Enabled)
                            timer.Start();
                    }
                    else
                    {
                        activeHUDText[i].Display = false;
                    }
                }
            }

            if (activeHUDText[i].Display)
            {
                bool isOnScreen;

                activeHUDText[i].UpdateStatus(out isOnScreen);
                // Remembering the ped stops MonitorPeds from creating a second reward for this
                // corpse after this entry is removed.
                if (!deadPeds.Contains(activeHUDText[i].Ped))
                    deadPeds.Add(activeHUDText[i].Ped);
                if (!isOnScreen)
                    activeHUDText.RemoveAt(i);
            }
        }

        // Syncing to the current count makes the multi-kill branch run only on ticks where new
        // rewards arrived.
        _lastKillCount = activeHUDText.Count;

        MonitorPeds();
        MonitorImpact();
    }

    private void MonitorPeds()
    {
        Ped[] localPeds = World.GetAllPeds();
        for (int i = 0; i < localPeds.Length; ++i)
        {
            Ped ped = localPeds[i];
            if (deadPeds.Any(item => item.Handle == ped.Handle))
            {
                continue;
            }

            if ((ped.IsDead && ped.GetKiller() == Game.Player.Character) && !activeHUDText.Any(item => item.Ped.Handle == ped.Handle))
            {
                if (!localPedsLastPos.Any(item => item.Key.Handle == ped.Handle))
                    localPedsLastPos.Add(new KeyValuePair<Ped, Vector3>(ped, ped.Position));

                Vector3 position = localPedsLastPos.Find(item => item.Key.Handle == ped.Handle).Key.Position;

                HUDReward hudReward = new HUDReward("+100", ped, position, Color.Yellow, GTA.Font.Pricedown);
                activeHUDText.Add(hudReward);
            }
            
            if (ped.HasBeenDamagedBy(Game.Player.Character))
            {
                if (Game.Player.Character.IsShooting)
                {
                    OutputArgument entity = new OutputArgument();
                    if (Function.Call<bool>((GTA.Native.Hash)0xD75960F6BD9EA49C, ped.Handle, entity))
                    {
                        // On a ped's first hit its current health is cached, so the difference is
                        // zero and the fallback value of 10 is shown.
                        if (!localPedsLastHealth.Any(item => item.Key.Handle == ped.Handle))
                            localPedsLastHealth.Add(new KeyValuePair<Ped, int>(ped, ped.Health));

                        int lastHealth = localPedsLastHealth.Find(item => item.Key.Handle == ped.Handle).Value;
                        if (lastHealth - ped.Health > 0)
                            activeHUDImpact.Add(new HUDImpact(lastHealth - ped.Health, ped, Color.Red, GTA.Font.Pricedown));
                        else
                            activeHUDImpact.Add(new HUDImpact(10, ped, Color.Red, GTA.Font.Pricedown));

                        Function.Call((GTA.Native.Hash)0x8EF6B7AC68E2F01B, ped.Handle);
                        // Clearing the last damage entity keeps HasBeenDamagedBy from reporting
                        // this same hit again on later ticks.
                        Function.Call(GTA.Native.Hash.CLEAR_ENTITY_LAST_DAMAGE_ENTITY, ped.Handle);
                            
                        // The cache is replaced with the current health, so a ped cached at 200
                        // and now at 150 shows 50, and its next hit counts down from 150.
                        localPedsLastHealth.RemoveAll(item => item.Key.Handle == ped.Handle);
                        localPedsLastHealth.Add(new KeyValuePair<Ped, int>(ped, ped.Health));
                    }
                }
            }
        }
    }

    private void MonitorImpact()
    {
        // Entries are removed once UpdateStatus reports them off screen.
        for (int i = 0; i < activeHUDImpact.Count; ++i)
        {
            bool isOnScreen;

            activeHUDImpact[i].UpdateStatus(out isOnScreen);
            if (!isOnScreen)
                activeHUDImpact.RemoveAt(i);
        }
    }
}

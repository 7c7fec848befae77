// A plain stand-in for ScriptHookVDotNet (v2 API) and GTA V: what GTAV_CombatHUD and its host call.
using System;
using System.Collections.Generic;
using System.Drawing;
using GTA.Math;

namespace GTA
{
    public abstract class Script
    {
        public event EventHandler Tick;

        public void RaiseTick() => Tick(this, EventArgs.Empty);
    }

    public class Ped
    {
        internal Ped lastDamageEntity;
        internal bool hasDamagedBone;
        private Ped killer;

        public Ped(Vector3 position)
        {
            World.Peds.Add(this);
            Position = position;
        }

        public int Handle => World.Peds.IndexOf(this);
        public Vector3 Position { get; }
        public int Health { get; private set; } = 100;
        public bool IsDead => Health == 0;
        public bool IsShooting { get; set; }

        public Ped GetKiller() => killer;

        public bool HasBeenDamagedBy(Ped entity) => lastDamageEntity == entity;

        public void Shoot(Ped target, int damage)
        {
            target.Health = System.Math.Max(0, target.Health - damage);
            target.lastDamageEntity = this;
            target.hasDamagedBone = true;
            if (target.IsDead)
                target.killer = this;
        }
    }

    public class Player
    {
        public Ped Character;
    }

    public static class Game
    {
        public static Player Player { get; } = new Player();
        /// <summary>
        /// Settable here; in ScriptHookVDotNet, GameTime is read-only.
        /// </summary>
        public static int GameTime { get; set; }
    }

    public static class World
    {
        public static readonly List<Ped> Peds = new List<Ped>();

        public static Ped[] GetAllPeds() => Peds.ToArray();
    }

    public enum Font
    {
        Pricedown
    }

    public static class UI
    {
        // A camera at the origin looks along +Y.
        public static Point WorldToScreen(Vector3 position)
        {
            Point point = new Point((int)(640 + 640 * position.X / position.Y), (int)(360 - 640 * position.Z / position.Y));
            return position.Y > 0 && new Rectangle(0, 0, 1280, 720).Contains(point) ? point : Point.Empty;
        }
    }

    public class UIText
    {
        public static readonly List<UIText> Drawn = new List<UIText>();

        /// <summary>
        /// scale, font and centered are ignored here, and Draw only records the text in Drawn,
        /// whereas the real UIText renders it on screen.
        /// </summary>
        public UIText(string caption, Point position, float scale, Color color, Font font, bool centered)
        {
            Caption = caption;
            Position = position;
            Color = color;
        }

        public string Caption { get; }
        public Point Position { get; }
        public Color Color { get; }

        public void Draw() => Drawn.Add(this);
    }
}

namespace GTA.Math
{
    public struct Vector3
    {
        public float X, Y, Z;
    }
}

namespace GTA.Native
{
    public enum Hash : ulong
    {
        CLEAR_ENTITY_LAST_DAMAGE_ENTITY = 0xA72CD9CA74A5ECBA
    }

    public class OutputArgument
    {
    }

    public static class Function
    {
        // 0x8EF6B7AC68E2F01B: CLEAR_PED_LAST_DAMAGE_BONE
        public static T Call<T>(Hash hash, params object[] arguments)
        {
            Ped ped = World.Peds[(int)arguments[0]];
            if (hash == (Hash)0x8EF6B7AC68E2F01B)
                ped.hasDamagedBone = false;
            if (hash == Hash.CLEAR_ENTITY_LAST_DAMAGE_ENTITY)
                ped.lastDamageEntity = null;
            return (T)(object)ped.hasDamagedBone;
        }

        public static void Call(Hash hash, params object[] arguments) => Call<bool>(hash, arguments);
    }
}

/*
 * Shows the player's health as the Width of a green bar, kept left-aligned over a black backdrop
 * kMaxLife wide under a glass cover, and drains it a little on every Update. Increase and Decrease
 * change it as food is eaten or a chaser hits. Eating junk only sets NormalToJunk, and the next
 * Update saves the normal level and swaps in a full junk bar that drains twice as fast. Eating
 * healthy food or emptying the junk bar sets JunkToNormal, and the Update after that restores the
 * saved level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;

namespace landaTra {
    public class LifeBar : XNACS1Rectangle {
        private const float kStartLife = 0.5f;
        public const float kMaxLife = 25f;

        private XNACS1Rectangle backDrop;
        private XNACS1Rectangle glassCover;
        private Vector2 vBackDropCenter;

        public enum HealthState {
            NormalMode,
            NormalToJunk,
            JunkMode,
            JunkToNormal
        };

        public HealthState healthBarState;

        /// <summary>
        /// -1 marks no saved level; in junk mode it holds the normal health to return to, and
        /// penalties and chaser bites can push it below zero.
        /// </summary>
        private float savedHealthLevel = -1.0f;
        private float maxJunkPenalty = 5f;
        private float percentJunkUsed = -1f;
        private float healthyBite = (1.0f / 7.0f) * kMaxLife;
        private float chaserBite = 1.25f;
        /// <summary>
        /// 0.000048 * 250 = 0.012 per update, so a full bar of 25 empties in about 2083 updates, or
        /// about 1042 in junk mode.
        /// </summary>
        public float rateValue = (float) .000048 * 250;
        private float junkMultiplier = 2;

        public LifeBar() {
            Width = 12.5f;
            Height = 3;
            Color = Color.Green;
            healthBarState = HealthState.NormalMode;
            float halfWidth = Width / 2;
            Center = new Vector2(World.WorldMin.X + halfWidth + 1.5f,
                World.WorldMax.Y - 5);

            //use base class properties to manipulate center
            vBackDropCenter.Y = CenterY;
            // 12.5 is half of kMaxLife, so the backdrop's left edge lines up with the bar's and
            // its right edge marks full health.
            vBackDropCenter.X = MinBound.X + 12.5f;
            backDrop = new XNACS1Rectangle(vBackDropCenter, kMaxLife,
                Height + 0.2f);
            backDrop.Color = Color.Black;
            // Called once the backdrop exists so the bar is moved above it in the draw order; the
            // glass cover, made afterward, is added above both.
            TopOfAutoDrawSet();
            glassCover = new XNACS1Rectangle(backDrop.Center, backDrop.Width + 0.6f,
                backDrop.Height + 0.6f, "barcover");
        }

        public void Update() {
            //Update location and dimensions: use base class properties
            float halfWidth = Width / 2;
            // Recomputed because Width changes every update, which keeps the bar's left edge fixed
            // 1.5 in from the world's left edge as it shrinks.
            Center = new Vector2(World.WorldMin.X + halfWidth + 1.5f,
                World.WorldMax.Y - 5);
            backDrop.CenterX = MinBound.X + 12.5f;
            glassCover.Center = backDrop.Center;

            switch (healthBarState) {
                case HealthState.NormalMode:
                    Width = Width - rateValue;
                    break;

                case HealthState.NormalToJunk:
                    savedHealthLevel = Width;
                    Color = Color.YellowGreen;
                    Width = kMaxLife;
                    healthBarState = HealthState.JunkMode;
                    break;

                case HealthState.JunkMode:
                    Width = Width - rateValue * junkMultiplier;
                    // An emptied junk bar gives the full penalty, since a Width near 0 makes
                    // percentJunkUsed about 1; the restore happens on the next Update.
                    if (Width <= 0) {
                        punish();
                        healthBarState = HealthState.JunkToNormal;
                    }

                    break;

                case HealthState.JunkToNormal:
                    if (savedHealthLevel > 0)
                        Width = savedHealthLevel;
                    else Width = 0;

                    savedHealthLevel = -1;
                    percentJunkUsed = -1;

                    Color = Color.Green;
                    healthBarState = HealthState.NormalMode;
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Penalty grows with the part of the junk bar used: none when it is full, maxJunkPenalty
        /// when it is used up; the floor in JunkToNormal keeps the restored health at zero or more.
        /// </summary>
        private void punish() {
            // Example: a Width of 10 gives (25 - 10) / 25 = 0.6 and takes 3 from the saved level.
            percentJunkUsed = (kMaxLife - Width) / kMaxLife;
            savedHealthLevel -= (maxJunkPenalty * percentJunkUsed);
            percentJunkUsed = -1;
        }

        public void Increase(Plant.PlantType mType) {
            float possibleLargerWidth;
            switch (mType) {
                // Healthy food ends junk mode with no penalty; in NormalMode it adds a seventh of
                // kMaxLife, about 3.57, capped at kMaxLife.
                case Plant.PlantType.Healthy:
                    if (healthBarState == HealthState.NormalMode) {
                        possibleLargerWidth = Width + healthyBite;
                        if (possibleLargerWidth > kMaxLife)
                            Width = kMaxLife;
                        else
                            Width = possibleLargerWidth;
                    }

                    if (healthBarState == HealthState.JunkMode) {
                        healthBarState = HealthState.JunkToNormal;
                    }

                    break;
                case Plant.PlantType.Junk:
                    if (healthBarState == HealthState.NormalMode)
                        healthBarState = HealthState.NormalToJunk;
                    // Junk eaten during junk mode charges for the junk bar used so far and then
                    // refills it; the check above only sets NormalToJunk, so both branches can't
                    // fire in one call.
                    if (healthBarState == HealthState.JunkMode) {
                        punish();
                        Width = kMaxLife;
                    }

                    break;
                case Plant.PlantType.Pepper:
                    if (healthBarState == HealthState.NormalMode) {
                        // Pepper adds half a healthy bite, about 1.79, and only in NormalMode.
                        possibleLargerWidth = Width + healthyBite / 2;
                        if (possibleLargerWidth > kMaxLife)
                            Width = kMaxLife;
                        else
                            Width = possibleLargerWidth;
                    }

                    break;
                default:
                    break;
            }
        }

        public void Decrease(float multiplier) {
            // Only NormalMode and JunkMode take damage; a hit in junk mode costs chaserBite from
            // both the junk bar and the saved level, and the bar itself is floored at 0.
            float possibleSmallerWidth = Width - chaserBite;
            if (healthBarState == HealthState.NormalMode) {
                if (possibleSmallerWidth > 0)
                    Width -= chaserBite;
                else
                    Width = 0;
            }

            if (healthBarState == HealthState.JunkMode) {                
                savedHealthLevel -= chaserBite;
                
                if (possibleSmallerWidth > 0)
                    Width -= chaserBite;
                else
                    Width = 0;
            }
        }
    }
}

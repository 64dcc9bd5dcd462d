/*
 * A plant that grows through the same three stages with its own sizes and textures but no leaves,
 * carrying a hidden Chaser that rises with it and is released into BuglyGame.currentChasers on
 * reaching Mature. deathTicks doubles as a gate: growth continues only while it still equals
 * INIT_DEATH_TICKS, so burning stops it. After maturing it counts down and the weed turns to the
 * dead look.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace landaTra {
    public class Weed : Plant {
        public Chaser chaser = null;
        protected bool burnt = false;

        public Weed(Vector2 stemBase, LifeStage stage) : base(stemBase,
            Plant.PlantType.Weed, stage) {
        }

        public Weed(Vector2 stemBase, LifeStage stage, int initTicks) :
            base(stemBase,
                Plant.PlantType.Weed, stage, initTicks) {
        }

        public override void InitializeSapling() {
            Width = 18.6f;
            Height = 20.4f;
            Texture = "KillerWeed/killerSapling";
            // Sapling setup adds no leaf, so Collide finds nothing to land on.
            chaser = new Chaser(new Vector2(stalkBase.X, stalkBase.Y + Height));
            chaser.Visible = false;
        }

        public override void InitializeYoung() {
            CenterY += 5;
            Width = 30.6f;
            Height = 30;
            Texture = "KillerWeed/killerYouth";
            chaser.CenterY = stalkBase.Y + Height;
        }

        public override void InitializeMature() {
            CenterY += 5;
            Width = 36.6f;
            Height = 36.6f;
            Texture = "KillerWeed/killerMature";
            chaser.Visible = true;
            chaser.CenterX = stalkBase.X - 4.5f;
            chaser.CenterY = stalkBase.Y + 29;
            chaser.ShouldTravel = true;
            chaser.RotateAngle += 90;
            // Once handed over, the chaser is no longer tracked here; deathTicks is raised to 100
            // so the dead look, at 50 or less, comes 50 updates after maturing.
            BuglyGame.currentChasers.Add(chaser);
            chaser = null;
            deathTicks = INIT_DEATH_TICKS + 20;
        }

        public override void burnPlant() {
            base.burnPlant();
            burnt = true;
        }

        public override void Update() {
            if (burnt)
                deathTicks--;
            switch (mCurrentStage) {
                case LifeStage.Sapling:
                    if (deathTicks == INIT_DEATH_TICKS) {
                        UpdateSapling();
                    }

                    break;
                case LifeStage.Young:
                    if (deathTicks == INIT_DEATH_TICKS) {
                        UpdateYoung();
                    }

                    break;
                case LifeStage.Mature:
                    UpdateMature();
                    break;
            }

            // Only a mature weed gets the dead look; a burnt sapling or young one keeps the burnt
            // texture, and a burnt mature one counts down twice per update.
            if (mCurrentStage == LifeStage.Mature && deathTicks <= (INIT_DEATH_TICKS - 30)) {
                CenterY = 10;
                Width = 15;
                Height = 18;
                Texture = "deadPlant";
            }
        }

        void UpdateMature() {
            deathTicks--;
        }
    }
}

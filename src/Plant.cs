/*
 * Models a growing food plant as a stalk rectangle plus a list of Leaf objects that the Bugly
 * lands on and bites. Growth runs Sapling, Young, Mature: each stage's Initialize method resizes
 * the stalk, moves the earlier leaves by index and adds two more, so a plant holds 1, 3 or 5
 * leaves and the stages must run in order, which initPlant replays for a plant created past
 * Sapling. Update counts ticksLeft down to the next stage while a leaf is left; once leafCount
 * reaches zero the plant turns dead, leafCount goes to -1 and deathTicks counts down. Seed only
 * carries a plant type.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;
using System.Collections.Generic;
using System.Linq;

namespace landaTra {
    public class Seed {
        public Plant.PlantType SeedType;

        public Seed(Plant.PlantType plantType) {
            SeedType = plantType;
        }
    }

    public class Plant : XNACS1Rectangle {
        /// <summary>
        /// Starting value of deathTicks; Weed compares against it to tell whether its countdown has
        /// begun.
        /// </summary>
        protected const int INIT_DEATH_TICKS = 80;

        /// <summary>
        /// Weed plants are built by Weed, which overrides the stage setup; the base stage methods
        /// have no Weed case.
        /// </summary>
        public enum PlantType {
            Healthy,
            Junk,
            Pepper,
            Weed
        }

        public enum LifeStage {
            Sapling,
            Young,
            Mature
        }

        /// <summary>
        /// Bitten leaves stay in the list, hidden and flagged, so an index from Collide keeps
        /// pointing at the same leaf.
        /// </summary>
        public List<Leaf> mLeafSet = new List<Leaf>();

        /// <summary>
        /// Unbitten leaves; 0 triggers the dead look once, and any negative value means the death
        /// countdown is running.
        /// </summary>
        private int leafCount;
        public PlantType type;
        protected LifeStage mCurrentStage = LifeStage.Sapling;
        /// <summary>
        /// 7 * 40 = 280 updates per growth stage.
        /// </summary>
        protected int ticksLeft = 7 * 40;
        protected Vector2 stalkBase;
        public int deathTicks = INIT_DEATH_TICKS;

        public Plant(Vector2 stemBase, PlantType planttype, LifeStage lifeStage) {
            stalkBase = stemBase;
            leafCount = 0;
            Width = 4 * 2.5f;
            Height = 20;
            // The center is 10 above the base so the 20-tall stalk's bottom sits on stemBase.
            Center = new Vector2(stalkBase.X, stalkBase.Y + 10);
            type = planttype;
            mCurrentStage = lifeStage;
            initPlant();
        }

        public Plant(Vector2 stemBase, PlantType planttype, LifeStage lifeStage, int nextTicks) {
            stalkBase = stemBase;
            leafCount = 0;
            Width = 10;
            Height = 20;
            Center = new Vector2(stalkBase.X, stalkBase.Y + 10);
            type = planttype;
            mCurrentStage = lifeStage;
            initPlant();
            // Set after initPlant so the given time replaces the 280 default for the current
            // stage.
            ticksLeft = nextTicks;
        }

        /// <summary>
        /// Later stages move leaves by index that earlier stages add, so each stage replays the
        /// ones before it.
        /// </summary>
        private void initPlant() {
            switch (mCurrentStage) {
                case LifeStage.Sapling:
                    InitializeSapling();
                    break;
                case LifeStage.Young:
                    InitializeSapling();
                    InitializeYoung();
                    break;
                case LifeStage.Mature:
                    InitializeSapling();
                    InitializeYoung();
                    InitializeMature();
                    break;
            }
        }

        public virtual void InitializeSapling() {
            switch (type) {
                case PlantType.Healthy:
                    Texture = "HealthyPlant/foodSapling";

                    Leaf healthyLeftLeaf =
                        new Leaf(new Vector2(CenterX - 7, CenterY + 1.5f), type, "HealthyPlant/foodLeafLeft");
                    healthyLeftLeaf.RotateAngle += 20;
                    mLeafSet.Add(healthyLeftLeaf);
                    leafCount++;

                    break;
                case PlantType.Junk:
                    Texture = "JunkFoodPlant/junkSapling";

                    Leaf junkLeftLeaf =
                        new Leaf(new Vector2(CenterX - 7, CenterY + 1.5f), type, "JunkFoodPlant/junkLeafLeft");
                    junkLeftLeaf.RotateAngle += 20;
                    mLeafSet.Add(junkLeftLeaf);
                    leafCount++;

                    break;
                case PlantType.Pepper:
                    // The pepper stalk has its own size and sits 2 lower than the other types.
                    Width = 21;
                    Height = 16.2f;
                    CenterY -= 2;
                    Texture = "ChiliPlant/ChiliSapling";

                    Leaf pepperLeftLeaf =
                        new Leaf(new Vector2(CenterX - 7.5f, CenterY + 3), type, "ChiliPlant/chiliLeft", 8, 5);
                    pepperLeftLeaf.RotateAngle += 20;
                    mLeafSet.Add(pepperLeftLeaf);
                    leafCount++;
                    break;
            }
        }

        public virtual void InitializeYoung() {
            // Skips a plant with no leaves, such as the Weed type, which no sapling case gives
            // one, so mLeafSet[0] below is never read on an empty list.
            if (mLeafSet.Count > 0) {
                switch (type) {
                    case PlantType.Healthy:
                        Width = 15;
                        Texture = "HealthyPlant/foodYouth";

                        // The first leaf is placed against the old center before the stalk moves;
                        // the new leaves use the moved center.
                        mLeafSet[0].CenterX = CenterX - 8.5f;
                        mLeafSet[0].CenterY = CenterY + 1;
                        // Raising the center by 5 as the height goes from 20 to 30 keeps the
                        // bottom on the base: base + 15 - 15.
                        CenterY += 5;
                        Height = 30;

                        Leaf healthyRightLeaf =
                            new Leaf(new Vector2(CenterX + 10, CenterY + 3), type, "HealthyPlant/foodLeafRight");
                        healthyRightLeaf.RotateAngle -= 20;
                        mLeafSet.Add(healthyRightLeaf);
                        leafCount++;

                        Leaf healthyLeftLeaf =
                            new Leaf(new Vector2(CenterX - 8, CenterY + 10), type, "HealthyPlant/foodLeafLeft");
                        healthyLeftLeaf.RotateAngle += 10;
                        mLeafSet.Add(healthyLeftLeaf);
                        leafCount++;

                        break;
                    case PlantType.Junk:
                        Width = 15;
                        Texture = "JunkFoodPlant/junkYouth";

                        mLeafSet[0].CenterX = CenterX - 8.5f;
                        mLeafSet[0].CenterY = CenterY + 1;
                        CenterY += 5;
                        Height = 30;

                        Leaf junkRightLeaf =
                            new Leaf(new Vector2(CenterX + 10, CenterY + 3), type, "JunkFoodPlant/junkLeafRight");
                        junkRightLeaf.RotateAngle -= 20;
                        mLeafSet.Add(junkRightLeaf);
                        leafCount++;

                        Leaf junkLeftLeaf =
                            new Leaf(new Vector2(CenterX - 8, CenterY + 10), type, "JunkFoodPlant/junkLeafLeft");
                        junkLeftLeaf.RotateAngle += 5;
                        mLeafSet.Add(junkLeftLeaf);
                        leafCount++;

                        break;
                    case PlantType.Pepper:
                        CenterY += 3;
                        Width = 22;
                        Height = 22.8f;
                        Texture = "ChiliPlant/ChiliYouth";

                        // Unlike the other types, the pepper stalk moves first, so all three
                        // leaves are placed against the new center.
                        mLeafSet[0].CenterX = CenterX - 7.5f;
                        mLeafSet[0].CenterY = CenterY - 1;

                        Leaf pepperRightLeaf =
                            new Leaf(new Vector2(CenterX + 8, CenterY - .75f), type, "ChiliPlant/chiliRight", 8, 5);
                        pepperRightLeaf.RotateAngle -= 20;
                        mLeafSet.Add(pepperRightLeaf);
                        leafCount++;

                        Leaf pepperLeftLeaf =
                            new Leaf(new Vector2(CenterX - 5.5f, CenterY + 8), type, "ChiliPlant/chiliLeft", 8, 5);
                        pepperLeftLeaf.RotateAngle += 10;
                        mLeafSet.Add(pepperLeftLeaf);
                        leafCount++;
                        break;
                }
            }
        }

        public virtual void InitializeMature() {
            if (mLeafSet.Count > 0) {
                switch (type) {
                    case PlantType.Healthy:
                        Width = 20;
                        Texture = "HealthyPlant/foodMature";

                        // Indexes 0 to 2 exist only if InitializeYoung ran first, which both
                        // UpdateYoung's path and initPlant ensure.
                        mLeafSet[0].CenterX = CenterX - 11;
                        mLeafSet[0].CenterY = CenterY - 5.5f;
                        mLeafSet[1].CenterX = CenterX + 9;
                        mLeafSet[1].CenterY = CenterY - 0.25f;
                        mLeafSet[2].CenterX = CenterX - 10.5f;
                        mLeafSet[2].CenterY = CenterY + 9;
                        // A center of base + 20 with a height of 40 again leaves the bottom on the
                        // base.
                        CenterY += 5;
                        Height = 40;

                        Leaf healthyRightLeaf =
                            new Leaf(new Vector2(CenterX + 10, CenterY + 10.75f), type,
                                "HealthyPlant/foodLeafRight");
                        mLeafSet.Add(healthyRightLeaf);
                        leafCount++;

                        Leaf healthyLeftLeaf =
                            new Leaf(new Vector2(CenterX - 9.5f, CenterY + 18), type, "HealthyPlant/foodLeafLeft");
                        healthyLeftLeaf.RotateAngle -= 5;
                        mLeafSet.Add(healthyLeftLeaf);
                        leafCount++;
                        break;
                    case PlantType.Junk:
                        Width = 20;
                        Texture = "JunkFoodPlant/junkMature";

                        mLeafSet[0].CenterX = CenterX - 11;
                        mLeafSet[0].CenterY = CenterY - 5.5f;
                        mLeafSet[1].CenterX = CenterX + 9;
                        mLeafSet[1].CenterY = CenterY - 0.25f;
                        mLeafSet[2].CenterX = CenterX - 10.5f;
                        mLeafSet[2].CenterY = CenterY + 9;
                        CenterY += 5;
                        Height = 40;

                        Leaf junkRightLeaf =
                            new Leaf(new Vector2(CenterX + 10, CenterY + 10.75f), type, "JunkFoodPlant/junkLeafRight");
                        mLeafSet.Add(junkRightLeaf);
                        leafCount++;

                        Leaf junkLeftLeaf =
                            new Leaf(new Vector2(CenterX - 9.5f, CenterY + 18), type, "JunkFoodPlant/junkLeafLeft");
                        junkLeftLeaf.RotateAngle -= 5;
                        mLeafSet.Add(junkLeftLeaf);
                        leafCount++;

                        break;
                    case PlantType.Pepper:
                        // The pepper stalk rises 10 and grows to 42 tall; its three earlier leaves
                        // are placed against the moved center, as in the Young step.
                        CenterY += 10;
                        Width = 31;
                        Height = 42;
                        Texture = "ChiliPlant/ChiliMature";

                        mLeafSet[0].CenterX = CenterX - 11.25f;
                        mLeafSet[0].CenterY = CenterY - 7;

                        mLeafSet[1].CenterX = CenterX + 9;
                        mLeafSet[1].CenterY = CenterY - 4.5f;

                        mLeafSet[2].CenterX = CenterX - 7.5f;
                        mLeafSet[2].CenterY = CenterY + 6;

                        Leaf pepperRightLeaf =
                            new Leaf(new Vector2(CenterX + 12, CenterY + 10.75f), type,
                                "ChiliPlant/chiliRight", 8, 5);
                        mLeafSet.Add(pepperRightLeaf);
                        leafCount++;

                        Leaf pepperLeftLeaf =
                            new Leaf(new Vector2(CenterX - 5.5f, CenterY + 17), type, "ChiliPlant/chiliLeft", 8, 5);
                        pepperLeftLeaf.RotateAngle -= 5;
                        mLeafSet.Add(pepperLeftLeaf);
                        leafCount++;

                        break;
                }
            }
        }

        /// <summary>
        /// Searches from the last-added leaf back to the first and returns the index of the first
        /// one the Bugly overlaps and whose land call returns true, or -1 if none does.
        /// </summary>
        public int Collide(Bugly mBugly) {
            for (int i = mLeafSet.Count - 1; i >= 0; i--) {
                if (mLeafSet[i].Collided(mBugly)) {
                    if (mLeafSet[i].land(mBugly)) return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Each call lowers leafCount, so it needs an unbitten index, as denude checks before
        /// calling it.
        /// </summary>
        public void getBitten(int leafNum) {
            mLeafSet[leafNum].isBitten = true;
            mLeafSet[leafNum].Visible = false;
            leafCount--;
        }

        /// <summary>
        /// Maps Collide's -1 to null; any other index must be in range.
        /// </summary>
        public Leaf getLeaf(int leafNum) {
            if (leafNum > -1)
                return mLeafSet[leafNum];
            return null;
        }

        protected void denude() {
            for (int i = 0; i < mLeafSet.Count; i++) {
                if (!mLeafSet.ElementAt(i).isBitten)
                    getBitten(i);
            }
        }

        /// <summary>
        /// Starts the death countdown itself, so the burnt look is kept until the plant is cleared.
        /// </summary>
        public virtual void burnPlant() {
            denude();
            // denude brings leafCount to 0 and this takes it to -1, so Update skips the dead look
            // that would replace the burnt texture and starts deathTicks at once.
            leafCount--;
            // The burnt and dead looks both use a fixed CenterY of 10 rather than one derived from
            // the base.
            CenterY = 10;
            Width = 15;
            Height = 18;
            Texture = "burntPlant";
        }
        
        public virtual void Update() {
            // A plant with no leaf left grows no more, as a weed stops once burnt, so its death
            // countdown runs to the end.
            switch (mCurrentStage) {
                case LifeStage.Sapling:
                    if (leafCount > 0)
                        UpdateSapling();
                    break;
                case LifeStage.Young:
                    if (leafCount > 0)
                        UpdateYoung();
                    break;
                case LifeStage.Mature:
                    break;
            }

            // Dropping leafCount to -1 makes this branch run only once and starts the countdown
            // below.
            if (leafCount == 0) {
                CenterY = 10;
                Width = 15;
                Height = 18;
                Texture = "deadPlant";
                leafCount--;
            }

            // From INIT_DEATH_TICKS this takes 80 updates to reach zero.
            if (leafCount < 0)
                deathTicks--;
        }

        protected void UpdateSapling() {
            ticksLeft--;
            if (ticksLeft <= 0) {
                // Young gets a fresh 280 updates; the Mature step resets nothing, since a mature
                // plant no longer uses the timer.
                ticksLeft = 7 * 40;
                mCurrentStage = LifeStage.Young;
                InitializeYoung();
            }
        }

        protected void UpdateYoung() {
            ticksLeft--;
            if (ticksLeft <= 0) {
                mCurrentStage = LifeStage.Mature;
                InitializeMature();
            }
        }
    }
}

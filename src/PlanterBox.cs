/*
 * Lays an invisible strip along the ground, splits it into one mound per 25 units of width, and at
 * construction plants a random subset of mounds with healthy, junk, pepper and weed plants in
 * fixed shares. The covered set is cut down to maxCovered random mound indexes, and each planting
 * loop draws and removes one, so no mound gets two plants. Update passes each frame on to every
 * mound.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace landaTra {
    public class PlanterBox : XNACS1Rectangle {
        private const float stalkBaseY = 5.0f;

        public Mound[] arrMounds;
        private int numMounds;

        public PlanterBox(Vector2 center, float width) {
            Random rand = new Random();

            Width = width;
            Height = 3;
            Center = center;
            // CenterY is forced to 1.5 whatever center holds, so the 3-tall box spans y 0 to 3.
            CenterY = 1.5f;
            Visible = false;

            // The cast binds to Width, then integer division follows: 450 gives 18 mounds, and a
            // width under 25 gives none.
            numMounds = (int) Width / 25;
            arrMounds = new Mound[numMounds];
            List<int> numCoveringSet = new List<int>();
            float coveredPopulation = 2f / 3f;
            float healthyPopulation = 1f / 6f;
            float junkPopulation = .5f;
            float pepperPopulation = 1f / 12f;
            float weedPopulation = .25f;
            // The 18 mounds of a 450 wide box give 12 covered: 2 healthy, 6 junk, 1 pepper and 3 weeds.
            int maxCovered = (int) (numMounds * coveredPopulation);

            //Place down the moudsl. No bushes.
            for (int i = 0; i < arrMounds.Length; i++) {
                arrMounds[i] = new Mound(i, Center, Width, MinBound.X, numMounds);
            }
            
            //Record the indexes of mounds
            for (int i = 0; i < numMounds; i++) {
                numCoveringSet.Add(i);
            }

            // Reduce number of mounds to coverUp
            for (int i = 0; i < arrMounds.Length - maxCovered; i++) {
                // Removes numMounds - maxCovered random entries, e.g. 18 - 12 = 6, leaving
                // maxCovered indexes.
                numCoveringSet.RemoveAt(rand.Next(0, numCoveringSet.Count));
            }

            // Place down healthy plants
            for (int i = 0; i < (int) (maxCovered * healthyPopulation); i++) {
                // The upper bound of Next is exclusive, so plants start only as Sapling or Young.
                int lifeStage = rand.Next(0, 2);
                int randIndex = rand.Next(0, numCoveringSet.Count);
                int covering = numCoveringSet.ElementAt(randIndex);
                arrMounds[covering].InsertPlant(Plant.PlantType.Healthy, (Plant.LifeStage) lifeStage);

                numCoveringSet.RemoveAt(randIndex);
            }

            // Place down junk plants
            for (int i = 0; i < (int) (maxCovered * junkPopulation); i++) {
                int lifeStage = rand.Next(0, 2);
                int randIndex = rand.Next(0, numCoveringSet.Count);
                int covering = numCoveringSet.ElementAt(randIndex);
                arrMounds[covering].InsertPlant(Plant.PlantType.Junk, (Plant.LifeStage) lifeStage);

                numCoveringSet.RemoveAt(randIndex);
            }

            // Place down pepper plants
            for (int i = 0; i < (int) (maxCovered * pepperPopulation); i++) {
                int lifeStage = rand.Next(0, 2);
                int randIndex = rand.Next(0, numCoveringSet.Count);
                int covering = numCoveringSet.ElementAt(randIndex);
                arrMounds[covering].InsertPlant(Plant.PlantType.Pepper, (Plant.LifeStage) lifeStage);

                numCoveringSet.RemoveAt(randIndex);
                
            }

            // Place down weed plants
            for (int i = 0; i < (int) (maxCovered * weedPopulation); i++) {
                int lifeStage = rand.Next(0, 2);
                int randIndex = rand.Next(0, numCoveringSet.Count);
                int covering = numCoveringSet.ElementAt(randIndex);
                arrMounds[covering].InsertPlant(Plant.PlantType.Weed, (Plant.LifeStage) lifeStage);

                numCoveringSet.RemoveAt(randIndex);
            }
        }

        public void Update() {
            for (int i = 0; i < arrMounds.Length; i++) arrMounds[i].Update();
        }
    }
}

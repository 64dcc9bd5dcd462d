/*
 * Grows plants on a single mound by calling Mound.Update directly, then runs the full game to
 * check weeds and peppers. A sapling's leaves go from 1 to 3 to 5. A plant bitten bare turns dead
 * and is cleared 80 updates later, and a poop on an empty mound sprouts its type after 251
 * updates. Mature weeds send chasers that bite the bug or burst into weed seeds, and pepper poops
 * remove chasers and burn the plants they hit.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace landaTra.Tests
{
    public class PlantTests
    {
        /// <summary>
        /// Advances only the mound, without the game loop, so timings below count mound updates
        /// alone.
        /// </summary>
        private static void Update(Mound mound, int ticks)
        {
            for (int i = 0; i < ticks; i++)
                mound.Update();
        }

        [Fact]
        public void APlantGrowsDiesWhenEatenIsClearedAndTheMoundSproutsASeed()
        {
            Mound mound = new Mound(0, new Vector2(12.5f, 1.5f), 25, 0, 1);
            mound.InsertPlant(Plant.PlantType.Healthy, Plant.LifeStage.Sapling);
            Plant plant = mound.currentPlant;
            Assert.Single(plant.mLeafSet);
            // Waits for the first growth, bounded at 280 updates so a plant that never grows
            // fails. Leaves go from 1 to 3, and the next step to 5 comes exactly 280 updates
            // later.
            for (int i = 0; plant.mLeafSet.Count == 1; i++)
            {
                Assert.True(i < 280);
                mound.Update();
            }
            Assert.Equal(3, plant.mLeafSet.Count);
            Update(mound, 279);
            Assert.Equal(3, plant.mLeafSet.Count);
            mound.Update();
            Assert.Equal(5, plant.mLeafSet.Count);

            for (int i = 0; i < 5; i++)
                plant.getBitten(i);
            // After all five leaves are bitten, the plant shows as dead for 79 updates and is
            // cleared on the 80th.
            Update(mound, 79);
            Assert.Equal("deadPlant", plant.Texture);
            Assert.Same(plant, mound.currentPlant);
            mound.Update();
            Assert.Null(mound.currentPlant);

            mound.PoopCollide(new Poop(Plant.PlantType.Junk));
            // A junk poop on the empty mound sprouts nothing for 250 updates and a one-leaf junk
            // plant on the 251st.
            Update(mound, 250);
            Assert.Null(mound.currentPlant);
            mound.Update();
            Assert.Equal(Plant.PlantType.Junk, mound.currentPlant.type);
            Assert.Single(mound.currentPlant.mLeafSet);
        }

        [Fact]
        public void AYoungPlantEatenBareJustBeforeItMaturesGrowsNoMoreAndIsCleared()
        {
            Mound mound = new Mound(0, new Vector2(12.5f, 1.5f), 25, 0, 1);
            Plant plant = mound.currentPlant = new Plant(mound.Center, Plant.PlantType.Healthy, Plant.LifeStage.Young, 2);
            for (int i = 0; i < 3; i++)
                plant.getBitten(i);
            // A young plant bitten bare keeps its 3 leaves for the 79 updates, grows no more, and
            // is cleared on the 80th as in the test above.
            Update(mound, 79);
            Assert.Equal(3, plant.mLeafSet.Count);
            Assert.Equal("deadPlant", plant.Texture);
            mound.Update();
            Assert.Null(mound.currentPlant);
        }

        [Fact]
        public void AMatureWeedsChaserClosesInBitesOrBurstsAfter200TicksIntoWeedSeeds()
        {
            TestGame game = new TestGame();
            game.Play();
            Bugly bug = game.Bug;
            bug.Center = new Vector2(10, 30);
            game.Plants.arrMounds[7].InsertPlant(Plant.PlantType.Weed, Plant.LifeStage.Mature);
            game.Plants.arrMounds[17].InsertPlant(Plant.PlantType.Weed, Plant.LifeStage.Mature);
            // Each mature weed adds one chaser; the one from mound 7 comes first in the list and
            // is the one nearer the bug at (10, 30).
            Chaser near = BuglyGame.currentChasers[0], far = BuglyGame.currentChasers[1];
            float distance = Vector2.Distance(near.Center, bug.Center), life = bug.mLifeBar.Width;
            game.Tick(ticks: 2);
            Assert.True(Vector2.Distance(near.Center, bug.Center) < distance);
            // The chaser closes in at a speed of 1.1 per tick.
            Assert.Equal(1.1f, near.Velocity.Length(), 0.001f);

            game.TickUntil(() => !BuglyGame.currentChasers.Contains(near), 60);
            // The near chaser reaches the bug within 60 ticks and bites it, taking more than 1 off
            // the bar. It leaves falling ChaserSeeds that land on mounds as weed seeds.
            Assert.True(bug.mLifeBar.Width < life - 1);
            Assert.NotEmpty(BuglyGame.fallingPoops.OfType<ChaserSeed>());
            game.TickUntil(() => BuglyGame.fallingPoops.Count == 0, 100);
            Assert.Contains(game.Plants.arrMounds.SelectMany(TestGame.Seeds), seed => seed.SeedType == Plant.PlantType.Weed);

            game.TickUntil(() => !BuglyGame.currentChasers.Contains(far), 200);
            // The far chaser does not reach the bug; it goes once its lifeTicks reach 0 and still
            // drops seeds.
            Assert.Equal(0, far.lifeTicks);
            Assert.NotEmpty(BuglyGame.fallingPoops.OfType<ChaserSeed>());
        }

        [Fact]
        public void APepperPoopRemovesTheChasersItTouchesAndBurnsTheWeedItHitsUntilCleared()
        {
            TestGame game = new TestGame();
            game.Play();
            Mound mound = game.Plants.arrMounds[12];
            mound.InsertPlant(Plant.PlantType.Weed, Plant.LifeStage.Mature);
            Chaser chaser = Assert.Single(BuglyGame.currentChasers);
            // A pepper poop placed on the chaser removes it and is used up in one tick, and it
            // burns the weed on the mound; the burnt plant is cleared within 60 ticks.
            Poop pepper = new Poop(Plant.PlantType.Pepper) { Center = chaser.Center };
            BuglyGame.fallingPoops.Add(pepper);
            game.Tick();
            Assert.Empty(BuglyGame.currentChasers);
            Assert.Empty(BuglyGame.fallingPoops);
            Assert.Equal("burntPlant", mound.currentPlant.Texture);
            game.TickUntil(() => mound.currentPlant == null, 60);

            mound.InsertPlant(Plant.PlantType.Junk, Plant.LifeStage.Young);
            Plant plant = mound.currentPlant;
            BuglyGame.fallingPoops.Add(new Poop(Plant.PlantType.Pepper) { Center = plant.Center });
            // A young junk plant hit by pepper shows as burnt for 80 ticks and is cleared on the
            // 81st.
            for (int i = 0; i < 80; i++)
            {
                game.Tick();
                Assert.Equal("burntPlant", plant.Texture);
            }
            game.Tick();
            Assert.Null(mound.currentPlant);
        }
    }
}

/*
 * Lands the bug on leaves of each plant type and bites with A to check the food rules. Healthy and
 * pepper leaves refill the life bar by different amounts and queue one poop each. Junk switches
 * the bar into a double-draining junk mode that ends with a penalty. B drops a poop only when the
 * bug is high enough, and a pool of three empties itself. The bar also drains each tick, shows in
 * the window title and turns the bug hungry under 5.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace landaTra.Tests
{
    public class FoodTests
    {
        [Fact]
        public void BitingALeafFeedsTheBugFillsThePoolAndTheGoneLeafIsNotLandedOnAgain()
        {
            TestGame game = new TestGame();
            game.Play();
            Bugly bug = game.Bug;
            LifeBar bar = bug.mLifeBar;
            Leaf leaf = game.LandOnLeaf(Plant.PlantType.Healthy);
            float width = bar.Width;
            game.Press(Buttons.A);
            Assert.True(leaf.isBitten);
            // A healthy leaf adds 25/7 ≈ 3.57; the 0.05 tolerance allows for the drain in the same
            // tick.
            Assert.Equal(width + 25f / 7, bar.Width, 0.05f);
            Assert.Single(bug.mStoolPool.mPooQueue);
            width = bar.Width;
            game.Tick(ticks: 10);
            Assert.Equal(Bugly.TravelState.Aloft, bug.travel);
            Assert.True(bar.Width < width);
            // Ten ticks later the bug is flying and draining again, and the queued poop is still
            // there, so a single poop is not dropped on its own.
            Assert.Single(bug.mStoolPool.mPooQueue);

            game.LandOnLeaf(Plant.PlantType.Pepper);
            width = bar.Width;
            game.Press(Buttons.A);
            // A pepper leaf adds half as much: 25/14 ≈ 1.79.
            Assert.Equal(width + 25f / 14, bar.Width, 0.05f);
            game.LandOnLeaf(Plant.PlantType.Healthy);
            game.Press(Buttons.A);
            Assert.Equal(3, bug.mStoolPool.mPooQueue.Count);

            leaf = game.LandOnLeaf(Plant.PlantType.Healthy);
            width = bar.Width;
            game.Press(Buttons.A);
            // With three poops queued, this bite does not happen: the leaf stays unbitten, the bar
            // only drains and the queue stays at 3.
            Assert.False(leaf.isBitten);
            Assert.True(bar.Width < width);
            Assert.Equal(3, bug.mStoolPool.mPooQueue.Count);
        }

        [Fact]
        public void JunkFillsADoubleDrainingBarThatJunkRefillsForAPenaltyAndHealthyEnds()
        {
            TestGame game = new TestGame();
            game.Play();
            LifeBar bar = game.Bug.mLifeBar;
            game.LandOnLeaf(Plant.PlantType.Junk);
            // The width before the junk bite; the final check measures the penalty against it.
            float saved = bar.Width;
            game.Press(Buttons.A);
            Assert.Equal(LifeBar.HealthState.JunkMode, bar.healthBarState);
            Assert.Equal(Color.YellowGreen, bar.Color);
            float width = bar.Width;
            game.Tick();
            // In junk mode one tick drains twice rateValue.
            Assert.Equal(width - 2 * bar.rateValue, bar.Width, 0.0001f);

            bar.Width = 15;
            game.LandOnLeaf(Plant.PlantType.Junk);
            // The share of the junk bar already used: at width 15 it is (25 − 15) / 25 = 0.4.
            float used = (25 - bar.Width) / 25;
            game.Press(Buttons.A);
            // A second junk bite refills the junk bar to the full 25.
            Assert.Equal(25, bar.Width, 0.05f);

            game.LandOnLeaf(Plant.PlantType.Healthy);
            game.Press(Buttons.A);
            Assert.Equal(LifeBar.HealthState.NormalMode, bar.healthBarState);
            Assert.Equal(Color.Green, bar.Color);
            // A healthy leaf ends junk mode and gives back the saved width less 5 × used; with
            // used 0.4 that is saved − 2.
            Assert.Equal(saved - 5 * used, bar.Width, 0.05f);
        }

        [Fact]
        public void RunningOutOfJunkCostsAPenaltyAndRestoresTheSavedHealthWithoutLosing()
        {
            TestGame game = new TestGame();
            game.Play();
            LifeBar bar = game.Bug.mLifeBar;
            game.LandOnLeaf(Plant.PlantType.Junk);
            float saved = bar.Width;
            game.Press(Buttons.A);
            bar.Width = 0.01f;
            // Running the junk bar out costs the full penalty of 5 instead, and the round goes on
            // rather than being lost.
            game.Tick(ticks: 2);
            Assert.Equal("Playing", game.State);
            Assert.Equal(LifeBar.HealthState.NormalMode, bar.healthBarState);
            Assert.Equal(saved - 5, bar.Width, 0.05f);
        }

        [Fact]
        public void BDropsAPoopBackwardsOnlyHighUpAFullPoolEmptiesItselfAndSeedsReachMounds()
        {
            TestGame game = new TestGame();
            game.Play();
            Bugly bug = game.Bug;
            bug.mStoolPool.AddPoop(Plant.PlantType.Healthy);
            bug.Center = new Vector2(50, 20);
            game.Press(Buttons.B);
            // At height 20, B drops nothing and the poop stays queued.
            Assert.Empty(BuglyGame.fallingPoops);
            Assert.True(bug.mStoolPool.hasPoop());

            bug.Center = new Vector2(50, 40);
            // At height 40 with the bug stopped, the drop is allowed, and the poop gets a negative
            // x velocity.
            bug.Velocity = Vector2.Zero;
            game.Press(Buttons.B);
            Poop dropped = Assert.Single(BuglyGame.fallingPoops);
            Assert.True(dropped.VelocityX < 0);
            game.TickUntil(() => BuglyGame.fallingPoops.Count == 0, 100);
            // Once the poop has landed, exactly one seed is found across all mounds, and it has
            // the poop's healthy type.
            Assert.Equal(Plant.PlantType.Healthy,
                game.Plants.arrMounds.SelectMany(TestGame.Seeds).Single().SeedType);

            for (int i = 0; i < 3; i++)
                bug.mStoolPool.AddPoop(Plant.PlantType.Junk);
            // The bug is pinned at (50, 50), stopped, every tick while up is held. None of the
            // three junk poops has dropped by tick 195, and all three are falling by tick 205,
            // leaving the pool empty.
            for (int tick = 0; tick < 205; tick++)
            {
                if (tick == 195)
                    Assert.Empty(BuglyGame.fallingPoops);
                bug.Center = new Vector2(50, 50);
                bug.Velocity = Vector2.Zero;
                game.Tick(TestGame.Pad(y: 1));
            }
            Assert.Equal(3, BuglyGame.fallingPoops.Count);
            Assert.False(bug.mStoolPool.hasPoop());
        }

        [Fact]
        public void TheBarDrainsWhileFlyingShowsInTheTitleAndGoesHungryUnder5()
        {
            TestGame game = new TestGame();
            game.Play();
            Bugly bug = game.Bug;
            LifeBar bar = bug.mLifeBar;
            float width = bar.Width;
            game.Tick();
            // One tick of flight drains 0.012.
            Assert.Equal(width - 0.012f, bar.Width, 0.0001f);
            // The top status holds the width and the bottom status holds the maximum of 25; this
            // stub's ShowStatus joins them in the title with " | ".
            Assert.Equal("LifeBar Width: " + bar.Width + " | MaxWidth: 25", game.Window.Title);

            bar.Width = 5.05f;
            game.Tick(ticks: 3);
            Assert.Equal("NotHungry", TestGame.Private(bug, "hungerLevel").ToString());
            game.Tick(ticks: 5);
            // From 5.05, three ticks leave 5.014, not yet hungry; five more leave 4.954, under 5,
            // and the bug turns hungry.
            Assert.Equal("Hungry", TestGame.Private(bug, "hungerLevel").ToString());
        }
    }
}

/*
 * Drives the bug with made-up pad states and checks flight. The Start pause freezes chasers and
 * falling poops until the bottom row resumes play. The stick moves the bug inside the visible
 * world while the camera scrolls until the world's edge meets the background's edge. Landing on
 * the ground halves the life bar's drain until the bug takes off again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

namespace landaTra.Tests
{
    public class FlightTests
    {
        [Fact]
        public void StartFreezesChasersAndFallingPoopsUntilPlayResumes()
        {
            TestGame game = new TestGame();
            game.Play();
            Chaser chaser = new Chaser(new Vector2(120, 60));
            Poop poop = new Poop(Plant.PlantType.Healthy) { Center = new Vector2(100, 80) };
            // The chaser and poop go straight into the game's shared static lists, so the test
            // shows the pause holds whatever those lists contain.
            BuglyGame.currentChasers.Add(chaser);
            BuglyGame.fallingPoops.Add(poop);
            game.Press(Buttons.Start);
            Vector2 chaserAt = chaser.Center, poopAt = poop.Center;
            game.Tick(ticks: 30);
            // Exact equality after 30 paused ticks, so any movement at all fails the test.
            Assert.Equal(chaserAt, chaser.Center);
            Assert.Equal(poopAt, poop.Center);

            game.MoveTo("Bottom");
            game.Press(Buttons.A);
            game.Tick();
            Assert.NotEqual(chaserAt, chaser.Center);
            // y is up in the world, so a smaller CenterY means the poop has fallen during the one
            // resumed tick.
            Assert.True(poop.CenterY < poopAt.Y);
        }

        [Fact]
        public void TheStickSteersTheBugInsideTheViewAndTheCameraFollowsToTheBackgroundEnds()
        {
            TestGame game = new TestGame();
            game.Play();
            Bugly bug = game.Bug;
            float y = bug.CenterY;
            game.Tick(ticks: 5);
            // With no input for five ticks the bug sinks.
            Assert.True(bug.CenterY < y);

            game.Tick(TestGame.Pad(y: 1), 80);
            // After 80 ticks of full up, the bug's center rests one radius below WorldMax.Y, so
            // its circle touches the top bound; WorldMin.X still 0 shows that climbing does not
            // scroll sideways.
            Assert.Equal(XNACS1Base.World.WorldMax.Y - bug.Radius, bug.CenterY, 0.01f);
            Assert.Equal(0, XNACS1Base.World.WorldMin.X);

            GamePadState right = TestGame.Pad(x: 1, y: 0.5f);
            for (int i = 0; XNACS1Base.World.WorldMin.X == 0; i++)
            {
                // Bounds the wait for the first scroll, so a camera that never moves fails the
                // test instead of looping forever.
                Assert.True(i < 100);
                game.Tick(right);
            }
            // Scrolling starts only once the bug is within 0.3 × 150 = 45 units of the right edge;
            // the 0.01 allows for float error.
            Assert.True(bug.CenterX > XNACS1Base.World.WorldMax.X - 0.3f * 150 - 0.01f);
            Assert.Equal("B'uglyBeforeR", bug.Texture);
            game.Tick(right, 300);
            // After 300 more ticks to the right, the world's right edge has stopped exactly at the
            // background's right edge, and the bug is held one radius inside it.
            Assert.Equal(BuglyGame.mBackground.MaxBound.X, XNACS1Base.World.WorldMax.X);
            Assert.Equal(XNACS1Base.World.WorldMax.X - bug.Radius, bug.CenterX, 0.01f);

            game.Tick(TestGame.Pad(x: -1, y: 0.5f), 400);
            Assert.Equal("B'uglyBeforeL", bug.Texture);
            // Steering left for 400 ticks mirrors this: the left-facing texture is shown and the
            // world's left edge stops at the background's left edge.
            Assert.Equal(BuglyGame.mBackground.MinBound.X, XNACS1Base.World.WorldMin.X);
            Assert.Equal(XNACS1Base.World.WorldMin.X + bug.Radius, bug.CenterX, 0.01f);

            Camera camera = game.Get<Camera>("mCamera");
            camera.SafeZonePercentage = 0.45f;
            Vector2 min = XNACS1Base.World.WorldMin;
            // With a 0.45 safe zone, the middle of the view already lies inside the zone, so
            // asking to keep it there must leave WorldMin unchanged.
            camera.KeepPointInSafeZone((XNACS1Base.World.WorldMin + XNACS1Base.World.WorldMax) / 2);
            Assert.Equal(min, XNACS1Base.World.WorldMin);
        }

        [Fact]
        public void LandingOnTheGroundHalvesTheDrainAndTakingOffRestoresIt()
        {
            TestGame game = new TestGame();
            game.Play();
            Bugly bug = game.Bug;
            LifeBar bar = bug.mLifeBar;
            float rate = bar.rateValue;
            // With no input the bug sinks until it lands on the ground; 200 ticks bound the wait.
            game.TickUntil(() => bug.travel == Bugly.TravelState.LandedGround, 200);
            Assert.Equal(rate / 2, bar.rateValue);
            float width = bar.Width;
            game.Tick();
            // One tick on the ground takes exactly half the flying rate off the bar.
            Assert.Equal(width - rate / 2, bar.Width, 0.0001f);

            // Three ticks of up lift the bug off, back to Aloft and the full drain rate.
            game.Tick(TestGame.Pad(y: 1), 3);
            Assert.Equal(Bugly.TravelState.Aloft, bug.travel);
            Assert.Equal(rate, bar.rateValue);
        }
    }
}

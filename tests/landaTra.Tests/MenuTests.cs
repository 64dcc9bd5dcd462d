/*
 * Checks the menu flow. Intro frames change every 75 ticks and can be skipped with Start. The
 * pause cursor moves one row for every 5 ticks the stick is held and wraps at both ends. The
 * middle row opens Controls, the top row opens Difficulty, and a difficulty choice rebuilds the
 * world at its landing speed. Back ends a real run of the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

namespace landaTra.Tests
{
    public class MenuTests
    {
        [Fact]
        public void IntroFramesAdvanceEvery75TicksAndEndOnThePauseScreen()
        {
            TestGame game = new TestGame();
            XNACS1Rectangle image = game.Get<XNACS1Rectangle>("image");
            // No texture for the first 75 ticks; frame k then appears on tick 75k + 1 and holds
            // for 75 ticks.
            game.Tick(ticks: 75);
            Assert.Equal("", image.Texture);
            for (int frame = 1; frame <= 6; frame++)
            {
                game.Tick();
                Assert.Equal("Intro/intro" + frame, image.Texture);
                game.Tick(ticks: 74);
                Assert.Equal("Intro/intro" + frame, image.Texture);
            }
            // Two ticks after the sixth frame's 75, the intro gives way to the pause screen with
            // the image hidden.
            game.Tick(ticks: 2);
            game.AssertPauseScreen();
            Assert.False(TestGame.Drawn(image));

            TestGame skipped = new TestGame();
            // A fresh game that gets Start after 10 ticks skips straight to the pause screen.
            skipped.Tick(ticks: 10);
            skipped.Press(Buttons.Start);
            skipped.AssertPauseScreen();
        }

        [Fact]
        public void PauseCursorWrapsOneRowPer5TicksAndOpensControlsAndResumes()
        {
            TestGame game = new TestGame();
            game.Press(Buttons.Start);
            XNACS1Circle cursor = game.Get<XNACS1Circle>("cursor");
            GamePadState up = TestGame.Pad(y: 1), down = TestGame.Pad(y: -1);
            // Four ticks of up leave Top selected. The fifth moves the cursor, wrapping to Bottom,
            // and five more move it to Middle. Then ten ticks of down move two rows (Bottom, then
            // Top, wrapping), and five more reach Middle.
            game.Tick(up, 4);
            Assert.Equal("Top", game.Get<object>("selected").ToString());
            game.Tick(up);
            Assert.Equal("Bottom", game.Get<object>("selected").ToString());
            game.Tick(up, 5);
            Assert.Equal("Middle", game.Get<object>("selected").ToString());
            game.Tick(down, 10);
            Assert.Equal("Top", game.Get<object>("selected").ToString());
            game.Tick(down, 5);
            Assert.Equal("Middle", game.Get<object>("selected").ToString());

            // The middle row opens the Controls screen and hides the cursor; B goes back to the
            // pause screen.
            game.Press(Buttons.A);
            Assert.Equal("Controls", BuglyGame.mEndMessage.Texture);
            Assert.False(TestGame.Drawn(cursor));
            game.Press(Buttons.B);
            game.AssertPauseScreen();

            game.MoveTo("Bottom");
            // The bottom row resumes play and hides both the message and the cursor.
            game.Press(Buttons.A);
            Assert.Equal("Playing", game.State);
            Assert.False(TestGame.Drawn(BuglyGame.mEndMessage));
            Assert.False(TestGame.Drawn(cursor));
        }

        [Fact]
        public void DifficultyRestartsAFreshWorldAtItsLandingSpeed()
        {
            // Each difficulty row, paired with the landing speed it must set.
            foreach ((string row, float speed) in new[] { ("Top", 1.7f), ("Middle", 1.5f), ("Bottom", 1.2f) })
            {
                TestGame game = new TestGame();
                game.Play();
                Bugly oldBug = game.Bug;
                PlanterBox oldPlants = game.Plants;
                // Leftovers in the shared static lists; the restart must clear them.
                BuglyGame.currentChasers.Add(new Chaser(new Vector2(120, 60)));
                BuglyGame.fallingPoops.Add(new Poop(Plant.PlantType.Healthy) { Center = new Vector2(100, 80) });
                game.Press(Buttons.Start);
                game.MoveTo("Top");
                game.Press(Buttons.A);
                Assert.Equal("Difficulty", BuglyGame.mEndMessage.Texture);
                game.MoveTo(row);
                game.Press(Buttons.A);
                // One tick after the choice lets the new world be built before the checks.
                game.Tick();

                Assert.Equal("Playing", game.State);
                // A new Bugly and PlanterBox instance, and both shared lists empty, show a full
                // rebuild rather than a reset of the old objects.
                Assert.NotSame(oldBug, game.Bug);
                Assert.NotSame(oldPlants, game.Plants);
                Assert.Empty(BuglyGame.currentChasers);
                Assert.Empty(BuglyGame.fallingPoops);
                Assert.Equal(speed, BuglyGame.LandingVelocity);
            }
        }

        /// <summary>
        /// Runs the real game loop through the stub's per-tick ReadInput hook. It feeds Back on the
        /// third tick and calls Exit after 100 ticks, so the window cannot stay open if Back fails.
        /// </summary>
        private class RunningGame : BuglyGame
        {
            public int Ticks;

            protected override GamePadState ReadInput()
            {
                if (++Ticks > 100)
                    Exit();
                // Buttons 0 means no button is pressed.
                return TestGame.Pad(Ticks == 3 ? Buttons.Back : 0);
            }
        }

        [Fact]
        public void BackExitsTheRunningGame()
        {
            RunningGame game = new RunningGame();
            game.Run();
            // Ticks of 3 shows that the loop stopped on the tick Back was pressed, before the
            // input hook ran again.
            Assert.Equal(3, game.Ticks);
        }
    }
}

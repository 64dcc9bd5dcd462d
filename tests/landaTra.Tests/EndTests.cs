/*
 * Checks the two ways a round ends. A life bar run down to nothing shows the Lose screen, and
 * Start from there returns to the menu. A bar pushed near its 25 maximum instead shows the two
 * outro frames in order, then the pause menu, where the bottom row resumes play in the Outro
 * state.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

namespace landaTra.Tests
{
    public class EndTests
    {
        [Fact]
        public void AnEmptyBarShowsTheLoseScreenAndStartGoesToTheMenu()
        {
            TestGame game = new TestGame();
            game.Play();
            // 0.005 is less than one tick's flying drain of 0.012 (see FoodTests), so two ticks
            // are enough for the bar to empty and the state to turn to GameOver.
            game.Bug.mLifeBar.Width = 0.005f;
            game.Tick(ticks: 2);
            Assert.Equal("GameOver", game.State);
            Assert.Equal("Lose", BuglyGame.mEndMessage.Texture);
            Assert.True(TestGame.Drawn(BuglyGame.mEndMessage));
            game.Press(Buttons.Start);
            Assert.Equal("Menu", game.State);
        }

        [Fact]
        public void AFullBarPlaysTheTwoOutroFramesThenThePauseMenuAndPlayCanResume()
        {
            TestGame game = new TestGame();
            game.Play();
            game.Bug.mLifeBar.Width = 24.9f;
            XNACS1Rectangle image = game.Get<XNACS1Rectangle>("image");
            List<string> frames = new List<string>();
            // Frames are collected in the order first shown, with repeats dropped, so the
            // assertion checks both that exactly two outro textures appear and their order; the
            // 300-tick cap makes a stalled outro fail instead of hanging.
            game.TickUntil(() =>
            {
                if (TestGame.Drawn(image) && !frames.Contains(image.Texture))
                    frames.Add(image.Texture);
                return game.State == "Menu";
            }, 300);
            Assert.Equal(new[] { "Outro/outtro1", "Outro/outtro2" }, frames);
            Assert.False(TestGame.Drawn(image));
            game.AssertPauseScreen();

            // Resuming from this pause gives the state "Outro", not the "Playing" that MenuTests
            // sees after an ordinary pause.
            game.MoveTo("Bottom");
            game.Press(Buttons.A);
            game.Tick(ticks: 2);
            Assert.Equal("Outro", game.State);
        }
    }
}

/*
 * Runs the game as a state machine on XNACS1Lib: InitializeWorld builds the world, and each
 * UpdateWorld call acts on the current GameState. Play runs from an intro storyboard to a menu,
 * where one message rectangle switches texture between Pause, Difficulty and Controls screens.
 * From there it moves into Playing and leaves through a Lose message or an outro storyboard. Each
 * Playing tick moves the Bugly, keeps it in the camera's safe zone and updates the planter box. It
 * then removes chasers that are bitten or expire and hands falling droppings to mounds. The static
 * chaser and dropping lists and the static end message are shared with pause and gameCondition,
 * and the Reset state rebuilds everything through InitializeWorld.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace landaTra
{
    public class BuglyGame : XNACS1Base

    {

        /// <summary>
        /// One shared random source, public and static so it can be reached through the class.
        /// </summary>
        public static Random rand = new Random();

        /// <summary>
        /// Counts down once per storyboard tick. A frame stays up for 75 ticks before the next
        /// texture is loaded.
        /// </summary>
        int storyboardTicks = 75;
        /// <summary>
        /// Index into images of the next storyboard frame to show. Indices 0 to 5 are the intro and
        /// 6 to 7 the outro.
        /// </summary>
        int currentImage = 0;

        /// <summary>
        /// Width of the visible world window. A window 150 wide and 84.375 high has a 16:9 shape.
        /// </summary>
        const float WORLD_WIDTH = 150;
        /// <summary>
        /// The background is three windows wide (3 × 150 = 450), which gives the camera room to
        /// scroll.
        /// </summary>
        const float BG_WIDTH = 450;

        public const float GRAVITY = 0.098f;

        /// <summary>
        /// Set on every Playing tick from the chosen difficulty: 1.7 on Easy, 1.5 on Normal and 1.2
        /// on Hard.
        /// </summary>
        public static float LandingVelocity;

        /// <summary>
        /// Droppings still in the air. The list is static so pause can freeze them, and
        /// InitializeWorld empties it.
        /// </summary>
        public static List<Poop> fallingPoops = new List<Poop>();

        /// <summary>
        /// Live chasers. The list is static so pause can freeze them, and InitializeWorld empties
        /// it.
        /// </summary>
        public static List<Chaser> currentChasers = new List<Chaser>();

        private enum GameState
        {
            Intro,
            IntroToMenu,
            Menu,
            Playing,
            PlayingToOutro,
            Outro,
            OutroToMenu,
            LosingToGameOver,
            GameOver,
            Reset
        }

        /// <summary>
        /// Never assigned in InitializeWorld, so it starts as Intro, the enum's first value. This
        /// is also why the Playing value set by Reset survives the rebuild.
        /// </summary>
        private GameState gameState;

        private XNACS1Circle cursor;

        private enum cursorState
        {
            Top,
            Middle,
            Bottom
        }

        /// <summary>
        /// Which of the three menu rows the cursor sits on. The row's meaning depends on the
        /// texture mEndMessage shows at the time.
        /// </summary>
        private cursorState selected = cursorState.Top;
        private enum GameDifficulty
        {
            Easy,
            Normal,
            Hard
        }
        private GameDifficulty difficulty;
        /// <summary>
        /// Ticks left before the thumbstick may move the cursor again. Once a move resets it to 5,
        /// any further move waits at least 5 ticks.
        /// </summary>
        public float ticksBetweenSelections = 5;

        public static XNACS1Rectangle mBackground;
        public static XNACS1Rectangle mLeftWall;
        public static XNACS1Rectangle mRightWall;
        XNACS1Rectangle image;

        /// <summary>
        /// Storyboard texture names, read by index in the Intro and Outro states.
        /// </summary>
        string[] images;

        Bugly mBugly;
        Camera mCamera;
        PlanterBox mPlantSet;

       
        /// <summary>
        /// A single rectangle reused for the Pause, Difficulty, Controls, Win and Lose screens.
        /// Menu input reads its texture to decide what A does.
        /// </summary>
        public static XNACS1Rectangle mEndMessage;





        /// <summary>
        /// Builds every world object. It runs at startup and again from Reset, so each field it
        /// sets must be fully replaced here.
        /// </summary>
        protected override void InitializeWorld()
        {
            // A rebuilt world starts with none of the old world's chasers or droppings.
            currentChasers.Clear();
            fallingPoops.Clear();
            // The world is first placed at x=0 so that World.WorldDimension.Y is set before the
            // background is sized against it.
            World.SetWorldCoordinate(new Vector2(0, 0), WORLD_WIDTH);
            // Centered at x=75 and 450 wide, the background spans x = -150 to 300.
            mBackground = new XNACS1Rectangle(new Vector2(75, World.WorldDimension.Y / 2), BG_WIDTH, 84.375f, "Background");
            // Shifts the visible window to start at x=37.5.
            World.SetWorldCoordinate(new Vector2(37.5f, 0), WORLD_WIDTH);
            float width = 2f;
            // With the edges at -150 and 300, the walls stand at -151 and 301, one unit outside
            // the background on each side.
            float rightX = mBackground.MaxBound.X + 1;
            float leftX = mBackground.MinBound.X - 1;
            float maxY = mBackground.MaxBound.Y;

            // A vertical wall 2 wide, from the ground up to the top of the background.
            mRightWall = new XNACS1Rectangle(new Vector2(rightX, 0), new Vector2(rightX, maxY), width, "");
            mLeftWall = new XNACS1Rectangle(new Vector2(leftX, 0), new Vector2(leftX, maxY), width, "");



            // Made hidden. pause and gameCondition place it and add it to the draw set when it is
            // needed.
            mEndMessage = new XNACS1Rectangle();
            mEndMessage.RemoveFromAutoDrawSet();

            cursor = new XNACS1Circle();
            cursor.Radius = 1;
            cursor.Color = Color.Black;
            cursor.RemoveFromAutoDrawSet();
            // Resetting the menu state here means a rebuilt game opens its menu on the top row
            // with the usual selection delay.
            selected = cursorState.Top;
            ticksBetweenSelections = 5;

            mPlantSet = new PlanterBox(mBackground.Center, BG_WIDTH);


            mCamera = new Camera(new Vector2(75, World.WorldDimension.Y / 2), WORLD_WIDTH);

            mBugly = new Bugly();

            PlayBackgroundAudio("BuglysTheme", 0.9f);

            // One full-window rectangle shows every storyboard frame. It has no texture until the
            // Intro state loads the first one.
            image = new XNACS1Rectangle(mBackground.Center, WORLD_WIDTH, 84.375f);

            images = new string[] { "Intro/intro1", "Intro/intro2", "Intro/intro3", "Intro/intro4", "Intro/intro5",
                                    "Intro/intro6", "Outro/outtro1", "Outro/outtro2" };
        }


        protected override void UpdateWorld()
        {

            // Checked before the state switch, so Back exits from every state.
            if (GamePad.ButtonBackClicked() == true)
                Exit();
            switch (gameState)
            {

                case GameState.Intro:
                    {
                        // Start skips the rest of the intro. Without it, the intro ends once all
                        // six frames (indices 0 to 5) have each run out their 75 ticks.
                        if (GamePad.ButtonStartClicked() == true)
                            gameState = GameState.IntroToMenu;
                        else if (currentImage > 5 && storyboardTicks <= 0)
                            gameState = GameState.IntroToMenu;
                        else if (storyboardTicks <= 0)
                        {
                            // The first frame appears only after the first 75-tick countdown,
                            // because the image has no texture before this line runs.
                            image.Texture = images[currentImage++];
                            storyboardTicks = 75;
                        }
                    }
                    // Sits outside the braced block but still inside this case, so it runs on
                    // every Intro tick, including the tick that loads a frame (75 becomes 74).
                    storyboardTicks--;
                    break;

                case GameState.IntroToMenu:
                    {
                        // Hides the storyboard image so that pause can show the Pause message on a
                        // clear field.
                        image.RemoveFromAutoDrawSet();
                        pause();
                        cursor.AddToAutoDrawSet();
                        // Puts the cursor above the message rectangle that pause has just raised.
                        cursor.TopOfAutoDrawSet();


                        gameState = GameState.Menu;
                    }
                    break;

                case GameState.Menu:
                    {
                        // The Bugly is stopped here rather than in pause, which freezes only
                        // chasers and droppings.
                        mBugly.ShouldTravel = false;

                        // Decrements every menu tick. Stick moves are accepted only when it has
                        // reached 0 or less.
                        ticksBetweenSelections--;
                        switch (selected)
                        {
                            // The cursor is drawn 6 units left of the message center, at row
                            // offsets +2, -1.5 and -5 for the top, middle and bottom rows.
                            case cursorState.Top:
                                cursor.CenterX = mEndMessage.CenterX - 6;
                                cursor.CenterY = mEndMessage.CenterY + 2;
                                // Pushing up from the top row wraps to the bottom. After either
                                // move the timer is back at 5, so the second stick check cannot
                                // also fire on the same tick.
                                if (GamePad.ThumbSticks.Left.Y > 0 && ticksBetweenSelections <= 0)
                                {
                                    selected = cursorState.Bottom;
                                    ticksBetweenSelections = 5;
                                }
                                if (GamePad.ThumbSticks.Left.Y < 0 && ticksBetweenSelections <= 0)
                                {
                                    selected = cursorState.Middle;
                                    ticksBetweenSelections = 5;
                                }
                                if (GamePad.ButtonAClicked() == true)
                                {
                                    // The Difficulty check comes before the Pause check on
                                    // purpose. One A press on the Pause screen only switches to
                                    // the Difficulty screen, and does not also start an Easy game
                                    // in the same tick.
                                    if (mEndMessage.Texture == "Difficulty")
                                    {
                                        gameState = GameState.Reset;
                                        difficulty = GameDifficulty.Easy;
                                    }
                                    if (mEndMessage.Texture == "Pause")
                                    {
                                        mEndMessage.Texture = "Difficulty";
                                        selected = cursorState.Top;
                                    }
                                }
                                break;

                            case cursorState.Middle:
                                cursor.CenterX = mEndMessage.CenterX - 6;
                                cursor.CenterY = mEndMessage.CenterY - 1.5f;
                                if (GamePad.ThumbSticks.Left.Y > 0 && ticksBetweenSelections <= 0)
                                {
                                    selected = cursorState.Top;
                                    ticksBetweenSelections = 5;
                                }
                                if (GamePad.ThumbSticks.Left.Y < 0 && ticksBetweenSelections <= 0)
                                {
                                    selected = cursorState.Bottom;
                                    ticksBetweenSelections = 5;
                                }
                                if (GamePad.ButtonAClicked() == true)
                                {
                                    // On the Controls screen neither texture matches, so A does
                                    // nothing there. The hidden cursor still moves with the stick.
                                    if (mEndMessage.Texture == "Difficulty")
                                    {
                                        difficulty = GameDifficulty.Normal;
                                        gameState = GameState.Reset;
                                    }
                                    if (mEndMessage.Texture == "Pause")
                                    {
                                        // The cursor is hidden while the Controls screen is up. B
                                        // brings it back along with the Pause screen.
                                        cursor.RemoveFromAutoDrawSet();
                                        mEndMessage.Texture = "Controls";
                                    }
                                }
                                break;

                            case cursorState.Bottom:
                                cursor.CenterX = mEndMessage.CenterX - 6;
                                cursor.CenterY = mEndMessage.CenterY - 5;
                                if (GamePad.ThumbSticks.Left.Y > 0 && ticksBetweenSelections <= 0)
                                {
                                    selected = cursorState.Middle;
                                    ticksBetweenSelections = 5;
                                }
                                if (GamePad.ThumbSticks.Left.Y < 0 && ticksBetweenSelections <= 0)
                                {
                                    selected = cursorState.Top;
                                    ticksBetweenSelections = 5;
                                }
                                if (GamePad.ButtonAClicked() == true)
                                {
                                    if (mEndMessage.Texture == "Difficulty")
                                    {
                                        difficulty = GameDifficulty.Hard;
                                        gameState = GameState.Reset;
                                    }
                                    if (mEndMessage.Texture == "Pause")
                                    {
                                        // Resumes play without rebuilding the world. The next
                                        // Playing tick sets ShouldTravel again on the Bugly, the
                                        // chasers and the droppings.
                                        gameState = GameState.Playing;
                                        mEndMessage.RemoveFromAutoDrawSet();
                                        cursor.RemoveFromAutoDrawSet();
                                    }
                                }
                                break;
                        }
                        // B returns to the Pause screen from any menu texture, including Lose
                        // after a GameOver, and shows the cursor again.
                        if (GamePad.ButtonBClicked() == true)
                        {
                            mEndMessage.Texture = "Pause";
                            cursor.AddToAutoDrawSet();
                        }
                        break;
                    }

                case GameState.Playing:
                    {
                        mBugly.ShouldTravel = true;
                        // Re-enables movement on every tick, which undoes what pause turned off.
                        foreach (Chaser chase in currentChasers)
                        {
                            chase.ShouldTravel = true;
                        }

                        foreach (Poop poop in fallingPoops)
                        {
                            poop.ShouldTravel = true;
                        }

                        // Start pauses, but the code after this block still runs for the rest of
                        // this tick.
                        if (GamePad.ButtonStartClicked() == true)
                        {
                            pause();
                            cursor.AddToAutoDrawSet();
                            cursor.TopOfAutoDrawSet();
                            gameState = GameState.Menu;
                        }
                        // Recomputed every tick, so a difficulty chosen in the menu takes effect
                        // on the first Playing tick.
                        switch (difficulty)
                        {
                            case GameDifficulty.Easy:
                                {
                                    LandingVelocity = 1.7f;
                                    break;
                                }

                            case GameDifficulty.Normal:
                                {
                                    LandingVelocity = 1.5f;
                                    break;
                                }

                            case GameDifficulty.Hard:
                                {
                                    LandingVelocity = 1.2f;
                                    break;
                                }
                        }

                        // The Bugly moves before the camera follows it. Chasers are then updated
                        // against its new position.
                        mBugly.Update(mPlantSet);
                        mCamera.KeepPointInSafeZone(mBugly.Center);

                        mPlantSet.Update();

                        // Removing at index i shifts the next chaser into slot i, so i-- makes the
                        // loop check that slot again. Example: with [A, B, C], removing A at i=0
                        // gives i=-1, then i++ gives 0, which reads B.
                        for (int i = 0; i < currentChasers.Count; i++)
                        {
                            Chaser chase = currentChasers.ElementAt(i);
                            chase.Update(mBugly);

                            if (mBugly.checkBitten(chase) == true)
                            {
                                // A bitten chaser explodes with argument 2 and one that runs out
                                // of lifeTicks with argument 1. Either way it leaves the list and
                                // the draw set.
                                chase.explodeChaser(2);
                                chase.RemoveFromAutoDrawSet();
                                currentChasers.Remove(chase);
                                chase = null;
                                i--;

                            }
                            else
                            {
                                if (chase != null && chase.lifeTicks <= 0)
                                {
                                    chase.explodeChaser(1);
                                    chase.RemoveFromAutoDrawSet();
                                    currentChasers.Remove(chase);
                                    chase = null;
                                    i--;
                                }
                            }
                        }

                        if (fallingPoops.Count > 0)
                        {
                            for (int i = 0; i < fallingPoops.Count; i++)
                            {
                                Poop poop = fallingPoops.ElementAt(i);
                                // Pepper droppings also clear chasers they touch. Each hit cuts
                                // the dropping's horizontal speed to a tenth and removes the
                                // chaser without exploding it.
                                if (poop.mPoopType == Plant.PlantType.Pepper)
                                {

                                    for (int j = 0; j < currentChasers.Count; j++)
                                    {
                                        Chaser chase = currentChasers.ElementAt(j);

                                        if (poop.Collided(chase))
                                        {
                                            poop.VelocityX *= .1f;
                                            chase.RemoveFromAutoDrawSet();
                                            currentChasers.Remove(chase);
                                            chase = null;
                                            // Undoes the index step after the removal so the
                                            // chaser shifted into slot j is still checked.
                                            j--;
                                        }
                                    }

                                    // A result of -1 means no mound was hit. Any other value is an
                                    // index into arrMounds. The dropping is handed to that mound
                                    // and removed from fallingPoops, and poop is set to null so
                                    // that the general mound check below skips it.
                                    int moundIndex = poop.fireyPlantCollide(mPlantSet);

                                    if (moundIndex > -1)
                                    {
                                        poop.RemoveFromAutoDrawSet();
                                        fallingPoops.Remove(poop);
                                        mPlantSet.arrMounds[moundIndex].PoopCollide(poop);
                                        poop = null;
                                        i--;
                                    }
                                }
                                // Pepper droppings already handed to a mound are null here, so
                                // they get no Update on this tick. Every other dropping moves
                                // before it is tested against the mounds.
                                if (poop != null)
                                {
                                    poop.Update();
                                    // poop is set to null as soon as it lands on a mound. The
                                    // null check inside this loop therefore stops a single
                                    // dropping from being handed to a second mound.
                                    for (int j = 0; j < mPlantSet.arrMounds.Length && i > -1; j++)
                                    {
                                        Mound hill = mPlantSet.arrMounds[j];
                                        if (poop != null && poop.Collided(hill) == true)
                                        {
                                            hill.PoopCollide(poop);
                                            poop.RemoveFromAutoDrawSet();
                                            fallingPoops.Remove(poop);
                                            poop = null;
                                            i--;
                                        }
                                    }
                                }
                            }
                        }
                        // An empty life bar, with a width of 0 or less, loses the game in NormalMode;
                        // an empty junk bar instead restores the saved health next tick. The win
                        // check follows and can overwrite this state in the same tick only if the
                        // width is also at least 24.75, which cannot happen at the same time.
                        if (mBugly.mLifeBar.Width <= 0 && mBugly.mLifeBar.healthBarState == LifeBar.HealthState.NormalMode)
                            gameState = GameState.LosingToGameOver;
                        // Winning needs a life-bar width of at least 24.75 while in NormalMode. It
                        // leads to the outro rather than straight to a Win message.
                        if (mBugly.mLifeBar.Width >= 24.75f && mBugly.mLifeBar.healthBarState == LifeBar.HealthState.NormalMode)
                            gameState = GameState.PlayingToOutro;

                        // Shows the live bar width against its maximum in the status lines on
                        // every Playing tick.
                        EchoToTopStatus("LifeBar Width: " + mBugly.mLifeBar.Width.ToString());
                        EchoToBottomStatus("MaxWidth: " + LifeBar.kMaxLife.ToString());
                        break;
                    }
                case GameState.LosingToGameOver:
                    {
                        // Shows the Lose message, then waits in GameOver.
                        gameCondition(false);
                        gameState = GameState.GameOver;
                        break;
                    }
                case GameState.PlayingToOutro:
                    {
                        // The outro starts at index 6, the first outro frame. Indices 6 and 7 are
                        // the two outro frames, and the outro ends after index 7 has shown for its
                        // ticks. A count of 0 shows the first outro frame on the first Outro tick.
                        storyboardTicks = 0;
                        currentImage = 6;
                        gameState = GameState.Outro;
                        break;
                    }
                case GameState.GameOver:
                    {
                        if (GamePad.ButtonBackClicked() == true)
                            Exit();

                        // Start returns to the menu with the Lose texture still showing and the
                        // cursor hidden. A does nothing on that texture until B brings back the
                        // Pause screen.
                        if (GamePad.ButtonStartClicked() == true)
                            gameState = GameState.Menu;
                        break;
                    }
                case GameState.Reset:
                    {
                        // Set before the rebuild. InitializeWorld does not touch gameState, so the
                        // game comes back already in Playing.
                        gameState = GameState.Playing;
                        Dispose();
                        InitializeWorld();
                        // The rebuilt world makes a new storyboard image, which is hidden here so
                        // it does not cover the play field.
                        image.RemoveFromAutoDrawSet();
                        break;
                    }

                case GameState.Outro:
                    {
                        // The camera may have scrolled, so the frame is centered on the current
                        // visible window instead of the background.
                        image.Center = new Vector2(World.WorldMin.X + (World.WorldMax.X - World.WorldMin.X) / 2, World.WorldMax.Y / 2);
                        image.AddToAutoDrawSet();
                        // After indices 6 and 7 have each shown for their 75 ticks, currentImage
                        // is 8 and the outro ends.
                        if (currentImage > 7 && storyboardTicks <= 0)
                        {
                            image.RemoveFromAutoDrawSet();
                            gameState = GameState.OutroToMenu;
                        }
                        else if (storyboardTicks <= 0)
                        {
                            image.Texture = images[currentImage++];
                            storyboardTicks = 75;
                        }
                        storyboardTicks--;
                        break;
                    }

                case GameState.OutroToMenu:
                    {
                        // pause shows the Pause screen, so the menu after the outro opens with
                        // Resume and the other Pause options.
                        pause();
                        cursor.AddToAutoDrawSet();
                        cursor.TopOfAutoDrawSet();
                        gameState = GameState.Menu;
                        break;
                    }
            }
        }

        /// <summary>
        /// Freezes only chasers and droppings. The caller or the Menu state stops the Bugly and
        /// shows the cursor.
        /// </summary>
        public static void pause()
        {

            foreach (Chaser chaser in currentChasers)
            {
                chaser.ShouldTravel = false;
            }

            foreach (Poop poop in fallingPoops)
            {
                poop.ShouldTravel = false;
            }

            // Centers the message in the current visible window, which follows the camera, at a
            // fixed 55 × 40 size.
            mEndMessage.Center = new Vector2(World.WorldMin.X + (World.WorldMax.X - World.WorldMin.X) / 2, World.WorldMax.Y / 2);
            mEndMessage.Width = 55;
            mEndMessage.Height = 40;
            mEndMessage.Texture = "Pause";
            mEndMessage.AddToAutoDrawSet();
            // Raised above the world objects so the message is drawn on top of the play field.
            mEndMessage.TopOfAutoDrawSet();
        }

        /// <summary>
        /// Shows the Win or Lose texture on the shared message rectangle, placed and sized the same
        /// way as the Pause screen.
        /// </summary>
        public static void gameCondition(Boolean won)
        {
            mEndMessage.Center = new Vector2(World.WorldMin.X + (World.WorldMax.X - World.WorldMin.X) / 2, World.WorldMax.Y / 2);
            mEndMessage.Width = 55;
            mEndMessage.Height = 40;
            // Raised before being added to the draw set.
            mEndMessage.TopOfAutoDrawSet();
            if (won == true)
            {
                mEndMessage.Texture = "Win";
                mEndMessage.AddToAutoDrawSet();
            }
            else
            {
                mEndMessage.Texture = "Lose";
                mEndMessage.AddToAutoDrawSet();
            }
        }
    }
}

/*
 * Runs BuglyGame one Update at a time, with the pad state for each tick supplied by the test.
 * ReadInput is overridden to return whatever Tick last stored. Press and MoveTo build on Tick, and
 * Play and LandOnLeaf chain them to reach fixed game positions. Reflection helpers read
 * BuglyGame's private fields and a Mound's seed pool. Parallel test runs are off because
 * AutoDrawSet is one static list shared by every game.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace landaTra.Tests
{
    /// <summary>BuglyGame as the program runs it, tick by tick, with each tick's pad state handed in.</summary>
    public class TestGame : BuglyGame
    {
        private static readonly List<Game> sGames = new List<Game>();
        private GamePadState mInput;

        static TestGame()
        {
            // Each game created in the process is disposed here, once, at exit.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => sGames.ForEach(game => ((IDisposable)game).Dispose());
        }

        /// <summary>Disposed only at exit: disposing a Game shuts MonoGame's audio down for the whole process.</summary>
        public TestGame()
        {
            sGames.Add(this);
            // These helpers never call Run, so content is loaded here before the first Update.
            LoadContent();
        }

        protected override GamePadState ReadInput()
        {
            return mInput;
        }

        public static GamePadState Pad(Buttons buttons = 0, float x = 0, float y = 0)
        {
            // Only the left stick and the buttons are set; the default of 0 means no buttons are
            // held.
            return new GamePadState(new GamePadThumbSticks(new Vector2(x, y), Vector2.Zero),
                new GamePadTriggers(), new GamePadButtons(buttons), new GamePadDPad());
        }

        public void Tick(GamePadState input = default, int ticks = 1)
        {
            for (int i = 0; i < ticks; i++)
            {
                // The state is stored before each Update so ReadInput returns it on that tick;
                // with ticks above 1, the same state is held for every tick.
                mInput = input;
                Update(new GameTime());
            }
        }

        public void TickUntil(Func<bool> done, int most)
        {
            for (int i = 0; !done(); i++)
            {
                // done is checked before each tick, so no ticks run if it already holds; the
                // assert fails once most ticks have passed without it.
                Assert.True(i < most, "not done after " + most + " ticks");
                Tick();
            }
        }

        /// <summary>Down, then up: one click.</summary>
        public void Press(Buttons button)
        {
            Tick(Pad(button));
            // The release tick is needed because a click counts only when the button was up on the
            // tick before.
            Tick();
        }

        public T Get<T>(string field)
        {
            // If the name is wrong, GetField returns null and GetValue throws; a wrong T throws on
            // the cast.
            return (T)typeof(BuglyGame).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        public static object Private(object owner, string field)
        {
            // The field is looked up on the runtime type only, so private fields declared on a
            // base class are not found.
            return owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public string State { get { return Get<object>("gameState").ToString(); } }
        public Bugly Bug { get { return Get<Bugly>("mBugly"); } }
        public PlanterBox Plants { get { return Get<PlanterBox>("mPlantSet"); } }

        public static bool Drawn(XNACS1Primitive p)
        {
            return XNACS1Primitive.AutoDrawSet.Contains(p);
        }

        /// <summary>Holds the stick down until the menu cursor is on row.</summary>
        public void MoveTo(string row)
        {
            for (int i = 0; Get<object>("selected").ToString() != row; i++)
            {
                Assert.True(i < 20);
                // Each tick pushes the stick fully down; twenty ticks without reaching row fail
                // the test.
                Tick(Pad(y: -1));
            }
        }

        /// <summary>Skips the intro, clears the random plants, then Bottom + A on the Pause screen.</summary>
        public void Play()
        {
            Press(Buttons.Start);
            foreach (Mound mound in Plants.arrMounds)
                mound.currentPlant = null;
            MoveTo("Bottom");
            Press(Buttons.A);
            Assert.Equal("Playing", State);
        }

        /// <summary>Grows a mature plant on the mound at x 62.5 and lands the bug on its top leaf.</summary>
        public Leaf LandOnLeaf(Plant.PlantType type)
        {
            Mound mound = Plants.arrMounds[8];
            mound.currentPlant = null;
            mound.InsertPlant(type, Plant.LifeStage.Mature);
            Leaf leaf = mound.currentPlant.mLeafSet[4];
            // The bug starts 6 units above the leaf's center and at rest, then two ticks must land
            // it.
            Bug.Center = leaf.Center + new Vector2(0, 6);
            Bug.Velocity = Vector2.Zero;
            Tick(ticks: 2);
            Assert.Equal(Bugly.TravelState.LandedLeaf, Bug.travel);
            return leaf;
        }

        public static List<Seed> Seeds(Mound mound)
        {
            return (List<Seed>)Private(mound, "seedPool");
        }

        public void AssertPauseScreen()
        {
            Assert.Equal("Menu", State);
            // mEndMessage is read directly, without reflection, because the base class exposes it
            // to subclasses.
            Assert.Equal("Pause", mEndMessage.Texture);
            Assert.True(Drawn(mEndMessage));
            Assert.True(Drawn(Get<XNACS1Circle>("cursor")));
        }
    }
}

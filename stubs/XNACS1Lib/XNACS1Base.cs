// Stand-in for the XNACS1Lib library, which is not available: the game base on MonoGame. It runs
// the 60-tick loop (input, the game's UpdateWorld, then travel), draws the auto-draw set, plays
// Content/<name>.wav and shows the status lines in the window title.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNACS1Lib
{
    public abstract class XNACS1Base : Game
    {
        public static World World = new World();
        public static XNACS1GamePad GamePad = new XNACS1GamePad();

        private static readonly Dictionary<string, SoundEffect> sSounds = new Dictionary<string, SoundEffect>();
        private static XNACS1Base sGame;
        private static string sTopStatus = "", sBottomStatus = "";

        private readonly Dictionary<string, Texture2D> mTextures = new Dictionary<string, Texture2D>();
        private SpriteBatch mBatch;
        private Texture2D mPixel, mDisc;
        private SoundEffectInstance mBackground;

        protected XNACS1Base()
        {
            GraphicsDeviceManager graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            IsFixedTimeStep = true;
            TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 60);
            sGame = this;
        }

        protected abstract void InitializeWorld();
        protected abstract void UpdateWorld();

        protected override void LoadContent()
        {
            InitializeWorld();
        }

        /// <summary>The tick's input: the arrow keys, A, B, Enter and Escape over a real pad.</summary>
        protected virtual GamePadState ReadInput()
        {
            KeyboardState keys = Keyboard.GetState();
            GamePadState pad = Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.One);
            Vector2 stick = pad.ThumbSticks.Left + new Vector2(
                (keys.IsKeyDown(Keys.Right) ? 1 : 0) - (keys.IsKeyDown(Keys.Left) ? 1 : 0),
                (keys.IsKeyDown(Keys.Up) ? 1 : 0) - (keys.IsKeyDown(Keys.Down) ? 1 : 0));
            Buttons buttons = 0;
            if (pad.IsButtonDown(Buttons.A) || keys.IsKeyDown(Keys.A)) buttons |= Buttons.A;
            if (pad.IsButtonDown(Buttons.B) || keys.IsKeyDown(Keys.B)) buttons |= Buttons.B;
            if (pad.IsButtonDown(Buttons.Start) || keys.IsKeyDown(Keys.Enter)) buttons |= Buttons.Start;
            if (pad.IsButtonDown(Buttons.Back) || keys.IsKeyDown(Keys.Escape)) buttons |= Buttons.Back;
            return new GamePadState(new GamePadThumbSticks(Vector2.Clamp(stick, -Vector2.One, Vector2.One), Vector2.Zero),
                new GamePadTriggers(), new GamePadButtons(buttons), new GamePadDPad());
        }

        protected override void Update(GameTime gameTime)
        {
            GamePad.Update(ReadInput());
            UpdateWorld();
            foreach (XNACS1Primitive p in XNACS1Primitive.AutoDrawSet.ToArray())
                if (p.ShouldTravel)
                    p.Center += p.Velocity;
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            if (mBatch == null)
            {
                mBatch = new SpriteBatch(GraphicsDevice);
                mPixel = new Texture2D(GraphicsDevice, 1, 1);
                mPixel.SetData(new[] { Color.White });
                mDisc = new Texture2D(GraphicsDevice, 64, 64);
                Color[] disc = new Color[64 * 64];
                for (int i = 0; i < disc.Length; i++)
                    disc[i] = new Vector2(i % 64 - 31.5f, i / 64 - 31.5f).Length() <= 32 ? Color.White : Color.Transparent;
                mDisc.SetData(disc);
            }
            GraphicsDevice.Clear(Color.CornflowerBlue);
            float scale = GraphicsDevice.Viewport.Width / World.WorldDimension.X;
            mBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            foreach (XNACS1Primitive p in XNACS1Primitive.AutoDrawSet)
            {
                if (!p.Visible)
                    continue;
                Texture2D texture = p.Texture == "" ? (p is XNACS1Circle ? mDisc : mPixel) : LoadTexture(p.Texture);
                Vector2 at = new Vector2(p.CenterX - World.WorldMin.X, World.WorldMax.Y - p.CenterY) * scale;
                Vector2 size = p.Size * scale / new Vector2(texture.Width, texture.Height);
                mBatch.Draw(texture, at, null, p.Texture == "" ? p.Color : Color.White, -MathHelper.ToRadians(p.RotateAngle),
                    new Vector2(texture.Width, texture.Height) / 2, size, SpriteEffects.None, 0);
            }
            mBatch.End();
            base.Draw(gameTime);
        }

        private Texture2D LoadTexture(string name)
        {
            if (!mTextures.TryGetValue(name, out Texture2D texture))
                mTextures[name] = texture = Texture2D.FromFile(GraphicsDevice, ContentFile(name, ".png"));
            return texture;
        }

        private static string ContentFile(string name, string extension)
        {
            return Path.Combine(AppContext.BaseDirectory, "Content", name + extension);
        }

        private static SoundEffect LoadSound(string name)
        {
            if (!sSounds.TryGetValue(name, out SoundEffect sound))
                sSounds[name] = sound = SoundEffect.FromFile(ContentFile(name, ".wav"));
            return sound;
        }

        public static void PlayACue(string name)
        {
            LoadSound(name).Play();
        }

        public void PlayBackgroundAudio(string name, float volume)
        {
            mBackground?.Stop();
            mBackground = LoadSound(name).CreateInstance();
            mBackground.IsLooped = true;
            mBackground.Volume = volume;
            mBackground.Play();
        }

        public static void EchoToTopStatus(string text)
        {
            sTopStatus = text;
            ShowStatus();
        }

        public static void EchoToBottomStatus(string text)
        {
            sBottomStatus = text;
            ShowStatus();
        }

        private static void ShowStatus()
        {
            if (sGame != null)
                sGame.Window.Title = sTopStatus + " | " + sBottomStatus;
        }

        /// <summary>Empties the world so InitializeWorld can build it again inside the running game;
        /// the Game itself is still disposed through IDisposable.</summary>
        public new void Dispose()
        {
            XNACS1Primitive.AutoDrawSet.Clear();
            mBackground?.Stop();
        }
    }
}

// Stand-in for the XNACS1Lib library, which is not available: the pad the game reads, fed one
// MonoGame GamePadState a tick by XNACS1Base (keyboard and real pad merged there).
using Microsoft.Xna.Framework.Input;

namespace XNACS1Lib
{
    public class XNACS1GamePad
    {
        private GamePadState mNow, mBefore;

        public GamePadThumbSticks ThumbSticks { get { return mNow.ThumbSticks; } }

        public void Update(GamePadState state)
        {
            mBefore = mNow;
            mNow = state;
        }

        /// <summary>True only on the tick the button goes down.</summary>
        private bool Clicked(Buttons button)
        {
            return mNow.IsButtonDown(button) && !mBefore.IsButtonDown(button);
        }

        public bool ButtonAClicked() { return Clicked(Buttons.A); }
        public bool ButtonBClicked() { return Clicked(Buttons.B); }
        public bool ButtonStartClicked() { return Clicked(Buttons.Start); }
        public bool ButtonBackClicked() { return Clicked(Buttons.Back); }
    }
}

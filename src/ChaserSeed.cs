/*
 * A weed-type projectile that flies fast under full gravity for its first few updates, then drifts
 * at a fifth of its launch speed with a much weaker pull, bouncing off the side walls.
 */
using Microsoft.Xna.Framework;

namespace landaTra {
    public class ChaserSeed : Poop {
        private float fastSpeed;
        private float slowSpeed;
        public static float TopSpeed = 5.0f;
        public int ticks;

        public ChaserSeed(float xSpeed) : base(Plant.PlantType.Weed) {
            Texture = "KillerWeed/evilSeed";
            ticks = 50;
            fastSpeed = xSpeed;
            slowSpeed = fastSpeed * .2f;
            VelocityX = fastSpeed;
            ShouldTravel = true;
        }

        public override void Update() {
            // ticks starts at 50 and drops once per Update, so the fast phase covers five updates
            // (50 down to 46); after that VelocityX is reset to slowSpeed on every update, e.g. an
            // xSpeed of 3 gives 0.6.
            if (ticks > 45)
                VelocityY -= BuglyGame.GRAVITY;
            else {
                VelocityX = slowSpeed;
                VelocityY -= 0.0098f;
            }

            // A bounce turns the slow speed too, so the slow phase keeps it.
            if (Collided(BuglyGame.mLeftWall)) {
                VelocityX *= -0.5f;
                slowSpeed *= -0.5f;
                CenterX = BuglyGame.mBackground.MinBound.X + BuglyGame.mLeftWall.Height + Radius;
            }

            if (Collided(BuglyGame.mRightWall)) {
                VelocityX *= -0.5f;
                slowSpeed *= -0.5f;
                CenterX = BuglyGame.mBackground.MaxBound.X - BuglyGame.mRightWall.Height - Radius;
            }

            ticks--;
        }
    }
}

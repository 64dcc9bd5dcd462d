/*
 * A circle the Bugly drops, tagged with the plant type it came from; the type sets its color, and
 * a Weed one is drawn at the larger radius. It stays put until ShouldTravel is set, after which
 * Update applies gravity and bounces it off the side walls; ChaserSeed replaces that Update with
 * its own two-phase flight. fireyPlantCollide checks it against every plant in a PlanterBox and
 * burns one it touches.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;
using System.Linq;
using static landaTra.Plant;

namespace landaTra {
    public class Poop : XNACS1Circle {
        public Plant.PlantType mPoopType;
        public int mNumSeeds;
        public int mFertility;
        public const float kMainRadius = 2.0f;
        public const float kInitRadius = 1.0f;
        private bool spent = false;

        public Poop(PlantType mTypeIn) {
            mPoopType = mTypeIn;
            Radius = kInitRadius;
            // This velocity only takes effect once ShouldTravel is set to true.
            Velocity = new Vector2(1.5f, .1f);
            ShouldTravel = false;
            switch (mPoopType) {
                case PlantType.Healthy:
                    mNumSeeds = 1;
                    mFertility = 1;
                    Color = Color.Brown;
                    break;
                case PlantType.Junk:
                    mNumSeeds = 1;
                    mFertility = 1;
                    Color = Color.LightGreen;
                    break;
                case PlantType.Pepper:
                    mNumSeeds = 1;
                    mFertility = 1;
                    Color = Color.Orange;
                    break;
                case PlantType.Weed:
                    Radius = kMainRadius;
                    mNumSeeds = 1;
                    mFertility = 1;
                    Color = Color.Black;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Leaves are tested before the stalk, and the first hit burns that plant and returns its
        /// mound index, so one call burns at most one plant; -1 means no hit.
        /// </summary>
        public int fireyPlantCollide(PlanterBox plantSet) {
            for (int i = 0; i < plantSet.arrMounds.Length && !spent; i++) {
                Plant tested = plantSet.arrMounds[i].currentPlant;
                if (tested != null) {
                    for (int j = 0; j < tested.mLeafSet.Count; j++) {
                        Leaf squished = tested.mLeafSet.ElementAt(j);
                        if (Collided(squished)) {
                            tested.burnPlant();
                            return i;
                        }
                    }

                    if (Collided(tested)) {
                        tested.burnPlant();
                        return i;
                    }
                }
            }

            return -1;
        }
        
        public virtual void Update() {
            if (ShouldTravel) {
                VelocityY -= BuglyGame.GRAVITY;
                if (Collided(BuglyGame.mLeftWall)) {
                    VelocityX *= -0.5f;
                    // Snapping the center just inside the wall keeps the next update from
                    // colliding again and flipping the speed back; the wall's Height serves as its
                    // thickness.
                    CenterX = BuglyGame.mBackground.MinBound.X + BuglyGame.mLeftWall.Height + Radius;
                }

                if (Collided(BuglyGame.mRightWall)) {
                    VelocityX *= -0.5f;
                    CenterX = BuglyGame.mBackground.MaxBound.X - BuglyGame.mRightWall.Height - Radius;
                }
            }
        }
    }
}

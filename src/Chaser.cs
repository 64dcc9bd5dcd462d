using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;
namespace landaTra
{
    //deadly chaser heads for weeds
    public class Chaser : XNACS1Circle
    {
        private const int kMaxSeeds = 3; //exclusive upper bound for the random number of chaser seeds to drop
        public int lifeTicks; //how long we stay alive and how long a normal weed's endtick should be when we create it.
        private Random rand = new Random();
        public Chaser(Vector2 pos)
        {
            lifeTicks = 200;
            Center = pos;
            Radius = 5;
            Color = Color.Black;
            ShouldTravel = false;
            Speed = 1.1f;
            Texture = "KillerWeed/killerMatureHead";
        }
        public void explodeChaser(float multiplier) //create chaser seeds from bits of chasers. 
        {
            // rand.Next(1, 3) yields 1 or 2, then the multiplier scales it and the cast truncates,
            // e.g. 1.5 times 1 gives 1.
            int killedSeeds = (int)(multiplier * rand.Next(1, kMaxSeeds)); //scale a random amount of seeds (1 or 2) by the multiplier
            for (int ii = 0; ii < killedSeeds; ii++)
            {
                // Each seed gets a random whole sideways speed from minus TopSpeed up to but not
                // including TopSpeed.
                ChaserSeed cSeed = new ChaserSeed(rand.Next(-1 * (int)(ChaserSeed.TopSpeed), (int)(ChaserSeed.TopSpeed)));
                cSeed.Center = Center; //center our chaser seed on our current center
                BuglyGame.fallingPoops.Add(cSeed); //add to the falling poops global pool
            }
        }
        public void Update(Bugly mBugly) //update for chaser, which follows bugly on spawning plants
        {           
            Vector2 closingVelocityDirection = mBugly.Center - this.Center;     //get the difference in center points
            closingVelocityDirection.Normalize();                                   
            // The angle between the heading and the direction to the bug, in degrees; tiny angles
            // are ignored to avoid jitter.
            float lAngle = MathHelper.ToDegrees((float)Math.Acos(Vector2.Dot(FrontDirection, closingVelocityDirection)));
            if (lAngle > 0.001f)                                                    //we have a change in angle
            {
                Vector3 lFrontDir = new Vector3(FrontDirection, 0);             //create lFrontDir to be this chaser's deltaP
                Vector3 lClosingDir = new Vector3(closingVelocityDirection, 0); //create lClosingDir to be Bugly, which is the direction we search
                Vector3 lNorm = Vector3.Cross(lFrontDir, lClosingDir);          //we want to rotate the chaser at an angle that's a cross product of those two
                // The cross product's Z sign picks the turn direction; the full angle is applied,
                // so the chaser faces the bug in one update.
                RotateAngle += Math.Sign(lNorm.Z) * lAngle * 1.0f;                      //rotate the chaser based on the angle's delta*1.0
                VelocityDirection = FrontDirection;                                 //set our new VelocityDirection
            }
            // A bite is checked and life lost on every update that overlaps, not just the first.
            mBugly.checkBitten(this); //check if bugly's been bitten by any chasers
            lifeTicks--; //decrease our lifetick


        }

    }
}

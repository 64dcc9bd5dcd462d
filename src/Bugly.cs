using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;
namespace landaTra
{
    /* Bugly class for our main character.
     * All data and movements related to the controlled character are here. 
     * Also checks for collisions with plants and other entities. */

    public class Bugly : XNACS1Circle
    {
        public float mass;
        private bool facingRight;
        private const float chaserDamage = 0.5f; //How much damage a single chaser will inflict onto the player.
        public LifeBar mLifeBar;
        public StoolPool mStoolPool;
        private bool biting;
        private HungerState hungerLevel;
        public TravelState travel;
        private Plant currentPlant;
        private Leaf currentLeaf;
        /// <summary>
        /// Counts down only while the pool is full; at zero, when high enough, every held poop is
        /// forced out.
        /// </summary>
        private int fullPooTicks = ResetFullPooTicks; //when Bugly's poop pile is full* this is their timer before they are forced to poo.
        private bool isFull = false;
        private const float kMaxSpeed = 2f; //bugly's maximum speed along the ground.
        private const float flyEnergyMultiplier = 2f; //multi.plier for our bug when we are getting off the floor. 
        private int currentLeafNum = -1; //index of bugly's current leaf
        private const int ResetFullPooTicks = 200;
        public enum TravelState //enum for bugly's travel state.
        {
            Aloft,
            AloftToLandedGround,
            AloftToLandedLeaf,
            LandedGround,
            LandedGroundToAloft,
            LandedLeaf,
            LandedLeafToAloft
        }

        private enum HungerState //bugly's hunger state.
        {
            NotHungry,
            GettingHungry,
            Hungry,
            GettingNotHungry
        }
        //intialize bugly
        public Bugly() 
        {
            mass = 10f;
            Radius = 5;
            //default direction
            facingRight = true;
            Color = Color.Red;
            //our standard bugly travel loop
            Center = new Vector2(50, 30);
            Velocity = new Vector2(0, 0);
            ShouldTravel = true;
            mLifeBar = new LifeBar();
            mStoolPool = new StoolPool();
            travel = TravelState.Aloft;
            biting = false;
            //start off not being hungry
            hungerLevel = HungerState.NotHungry;
            Texture = "B'uglyBeforeR";
        }
        //bugly movement. Velocity and direction are determined by the gamepad somewhere else, so we just pull the needed
        //values from the gamepad.
        protected void Move()
        {
            //check if our velocity should just be equal to the controllers
            if (travel == TravelState.LandedGround)
            {
                VelocityX += XNACS1Base.GamePad.ThumbSticks.Left.X / 10f;
                VelocityY += XNACS1Base.GamePad.ThumbSticks.Left.Y / 5f;
                // On the ground any downward or tiny upward push is cancelled and the bug is
                // pinned just above the bottom edge.
                if (VelocityY < 0.005f)
                {
                    VelocityY = 0.0f;
                    CenterY = Radius + .02f;
                }
            }
            else
            {
                if (travel == TravelState.LandedLeaf)
                {
                    VelocityX += XNACS1Base.GamePad.ThumbSticks.Left.X / 10f;
                    VelocityY += XNACS1Base.GamePad.ThumbSticks.Left.Y / 5f;
                }
                else
                {
                    VelocityX += XNACS1Base.GamePad.ThumbSticks.Left.X / 10f;
                    // Flying adds a constant net pull downward of 0.089 per update, on top of the
                    // stick.
                    VelocityY += (XNACS1Base.GamePad.ThumbSticks.Left.Y / 4f) + 0.009f - BuglyGame.GRAVITY;
                }
            }
            //keep speed below max
            if (Speed > kMaxSpeed)
                Speed = kMaxSpeed;
            //check if we need to face a different direction, and remember it for the texture.
            if (XNACS1Base.GamePad.ThumbSticks.Left.X > 0) facingRight = true;
            if (XNACS1Base.GamePad.ThumbSticks.Left.X < 0) facingRight = false;
        }
        //Bugly's bite function. Checks if bugly's stool pool has space and adds the poop type accordingly.
        protected void bite()
        {
            // Eating is refused once three poops are held, matching the pool's three display
            // slots.
            if (mStoolPool.mPooQueue.Count < 3)
            {
                if (currentPlant.type == Plant.PlantType.Pepper)
                    XNACS1Base.PlayACue("leafmunch");
                else
                    XNACS1Base.PlayACue("leafmunch");
                //code to add poop and remove old leaf and plant
                currentPlant.getBitten(currentLeafNum);
                mLifeBar.Increase(currentLeaf.type);
                mStoolPool.AddPoop(currentPlant.type);
                currentPlant = null;
                currentLeafNum = -1;
                currentLeaf = null;
            }
            else
            {
                XNACS1Base.PlayACue("eatfull");
            }
        }
        //Bugly's leaf landing function to place him on the top half of the leaf.
        protected void leafLand()
        {
            Vector2 diff = this.Center - currentLeaf.Center;             //get the hypotenuse
            // Removes the offset along the leaf's front direction, then lowers by the radius,
            // placing the bug against the leaf.
            float proj = Vector2.Dot(diff, currentLeaf.FrontDirection * 1);             //get the projection vector
            Vector2 adjust = proj * currentLeaf.FrontDirection;          //create your difference is direction and magnitude
            adjust.Y += this.Radius;                    //shift down a bit        
            this.Center = this.Center - adjust;
        }
        //Collidile the world with Bugly
        protected void CollideWorld()
        {
            switch (XNACS1Base.World.ClampAtWorldBound(this))        //switch on which bound collision has occurred
            {
                case BoundCollideStatus.OnTop:
                    VelocityY = 0;
                    break;
                case BoundCollideStatus.OnBottom:
                    if (travel == TravelState.Aloft)
                        travel = TravelState.AloftToLandedGround;
                    break;
                case BoundCollideStatus.OnLeft:
                    VelocityX = 0;
                    break;
                case BoundCollideStatus.OnRight:
                    VelocityX = 0;
                    break;
            }
        }
        public void Update(PlanterBox plantSet)
        {
            //set top of autodrawset
            TopOfAutoDrawSet();
            //check if we need to update our texture accordingly
            if (facingRight == true)
                Texture = "B'uglyBeforeR";
            else Texture = "B'uglyBeforeL";
            //switch on travel state
            switch (travel)
            {
                case TravelState.Aloft: //moving through the air or sitting in it
                    Move();
                    // Dropping needs a held poop and height above 35; lower than that only a
                    // prompt plays.
                    if (XNACS1Base.GamePad.ButtonBClicked() == true)            //when we are in the air, high enough, and have poop, we can drop it
                    {
                        if (mStoolPool.hasPoop() == true)
                        {
                            if (CenterY > 35f)
                            {
                                SpawnPoo(.4f);                                      //drop a poop with little sideways speed
                                fullPooTicks = ResetFullPooTicks;                                //reset our tick timer
                                isFull = false;                                     //we are no longer full
                            }
                            else XNACS1Base.PlayACue("higher");                 //otherwise tell us to fly higher
                        }
                    }
                    //check for a full pile and to check poo resets
                    if (fullPooTicks <= 0 && CenterY > 25f)
                    {
                        SpawnPoo(1f);
                        SpawnPoo(2f);
                        SpawnPoo(4f);
                        fullPooTicks = ResetFullPooTicks;
                        isFull = false;
                    }
                    // The search stops at the first mound whose plant reports a colliding leaf;
                    // weeds are never landed on.
                    for(int ii = 0; ii < plantSet.arrMounds.Length && currentLeafNum == -1; ii++) 
                    {
                        //check plant collisions with pre.cached data in bugly so we reduce clock cycles
                        currentPlant = plantSet.arrMounds[ii].currentPlant;
                        if(currentPlant != null && currentPlant.type != Plant.PlantType.Weed)
                        {
                            currentLeafNum = currentPlant.Collide(this);
                            currentLeaf = currentPlant.getLeaf(currentLeafNum);
                        }
                    }
                    //if we are getting close enough to a leaf switch our states
                    if(currentLeaf != null)
                    {
                        Vector2 toLeaf = this.Center - currentLeaf.Center;
                        // Landing only starts within 9 units of the leaf center; otherwise the
                        // found leaf is forgotten so the search repeats next update.
                        if (toLeaf.Length() <= 9)
                        {
                            travel = TravelState.AloftToLandedLeaf;
                        }
                        else//otherwise forget the plant and leaf
                        {
                            currentPlant = null;
                            currentLeafNum = -1;
                            currentLeaf = null;
                        }
                    }
                    break;
                    //state transitions for landings
                case TravelState.AloftToLandedGround:
                    Speed *= 0.8f;
                    Move();
                    if (Speed <= 1f && CenterY <= Radius + 0.2f)
                    {
                        // Each landing halves the life bar rate and each takeoff doubles it back,
                        // so landings and takeoffs must stay paired.
                        mLifeBar.rateValue /= 2;
                        travel = TravelState.LandedGround;
                        XNACS1Base.PlayACue("leafland");
                    }
                    else
                    {
                        travel = TravelState.Aloft;
                    }
                    break;
                case TravelState.AloftToLandedLeaf:
                    XNACS1Base.PlayACue("leafland");
                    ShouldTravel = false;
                    VelocityY = 0;
                    VelocityX = 0;
                    mLifeBar.rateValue /= 2;
                    travel = TravelState.LandedLeaf;
                    break;
                case TravelState.LandedGround:
                    //landed on ground, affixing him to the ground and not allowing him to become airborn unless he gets moving
                    if (Speed > 0.1f)
                        Speed *= 0.8f;
                    else
                    {
                        VelocityX = 0;
                        VelocityY = 0;
                    }
                    Move();
                    if (XNACS1Base.GamePad.ButtonBClicked() == true)
                    {
                        if (mStoolPool.hasPoop() == true)
                            XNACS1Base.PlayACue("higher");
                    }
                    //checks for movement or landing transitions
                    if (Speed > (1.25f) || CenterY > Radius + 0.2f)
                        travel = TravelState.LandedGroundToAloft;
                    break;
                case TravelState.LandedGroundToAloft:
                    //going back to flying
                    XNACS1Base.PlayACue("leaftakeoff");
                    ShouldTravel = true;
                    mLifeBar.rateValue *= 2;
                    travel = TravelState.Aloft;
                    break;
                case TravelState.LandedLeaf:
                    //landed on a leaf, the A button bites it and takes off
                    if (XNACS1Base.GamePad.ButtonAClicked() == true)
                    {
                        bite();
                        travel = TravelState.LandedLeafToAloft;
                    }
                    Move();                    
                    if (HasNonZeroVelocity() == true)
                        travel = TravelState.LandedLeafToAloft;
                    break;
                case TravelState.LandedLeafToAloft:
                    //buffer step for a new transition
                    ShouldTravel = true;
                    // The bug stays in this state until it no longer overlaps the leaf it left;
                    // after a bite the leaf number is already -1, so takeoff is immediate.
                    if (!(currentLeafNum != -1 && Collided(currentLeaf)))
                    {
                        XNACS1Base.PlayACue("leaftakeoff");
                        currentPlant = null;
                        currentLeaf = null;
                        currentLeafNum = -1;
                        mLifeBar.rateValue *= 2;
                        travel = TravelState.Aloft;
                    }
                    else //still on the leaf, keep moving
                        Move();
                    break;
            }
            CollideWorld();
            mLifeBar.Update();
            mStoolPool.Update();
            switch (hungerLevel)
            {
                //hungry state machine
                case HungerState.NotHungry:
                    if (mLifeBar.Width < 5)
                        hungerLevel = HungerState.GettingHungry;
                    break;
                case HungerState.GettingHungry:
                    XNACS1Base.PlayACue("hungry");
                    hungerLevel = HungerState.Hungry;
                    break;
                case HungerState.Hungry:
                    if (mLifeBar.Width > 5)
                        hungerLevel = HungerState.GettingNotHungry;
                    break;
                case HungerState.GettingNotHungry:
                    hungerLevel = HungerState.NotHungry;
                    break;
            }
            // Poop ticks only start dropping once the pool reaches exactly three poops.
            if (mStoolPool.mPooQueue.Count == 3)
                isFull = true;
            if (isFull)
                fullPooTicks--;

            // The warning plays once, on the first tick after the timer starts counting down from
            // full.
            if (fullPooTicks == ResetFullPooTicks - 1)
                XNACS1Base.PlayACue("gottago");
        }
        public void SpawnPoo(float multVX) //creates a poop in the opposite of bugly's direction (dumping off his back)
        {
            if (mStoolPool.hasPoop() == true) //check if stool pool has any amount of stools in the queue
            {
                Poop newPoop = mStoolPool.DropPoop();   //get poop from stool pool
                newPoop.Radius = Poop.kMainRadius;            //give the dropped poop a fixed radius
                int bugdir;
                if (facingRight == true) bugdir = 1;
                else bugdir = -1;
                // Multiplies the poop's existing X velocity, so the sideways throw is always
                // against the facing direction.
                newPoop.VelocityX *= -1 * bugdir * multVX;  //change the velocities so we aren't flying on top of the stool pool
                newPoop.VelocityY = 1.1f;                       //set the initial y velocity positively so it has trajectory
                newPoop.Center = Center;                         //center at buglys center
                newPoop.ShouldTravel = true;                //and have it begin to travel
                BuglyGame.fallingPoops.Add(newPoop);        //add it to the falling poops global to the game
                // Sound is skipped when the timer has run out, i.e. during a forced drop.
                if (fullPooTicks > 0)
                    XNACS1Base.PlayACue("poop");
            }
        }
        public bool checkBitten(Chaser chaser) //checks if bugly has been bitten by chasers.
        {
            if (this.Collided(chaser))
            {
                XNACS1Base.PlayACue("chaserchomp");
                mLifeBar.Decrease(chaserDamage);
                return true;
            }
            else return false;
        }
    }
    /* StoolPool class
     * A stoolpool controls bugly's holding capacity. When bugly eats he gains a fixed amount
     * of stools which are held in the pool. */
    public class StoolPool : XNACS1Rectangle
    {
        private const float kMinStool = 0f;
        private const float kMaxStool = 15f;
        private const int kMaxPoops = 3;
        private XNACS1Rectangle glassCover; 
        private const float kPoopWidth = 5f;
        private Vector2 posOne;
        private Vector2 posTwo;
        private Vector2 posThree;
        private Vector2[] arrPositions = new Vector2[kMaxPoops];
        private float mCurrentStool;
        private int mCurrentPoops;
        private const float kStoolGain = 5;
        public Queue<Poop> mPooQueue;

        public StoolPool() //constructor for StoolPool class. 
        {
            // Width is read here before it is set on the next line.
            Center = new Vector2(XNACS1Base.World.WorldMin.X + Width / 2 + 1.5f, XNACS1Base.World.WorldMax.Y - 10);
            Width = kMaxStool;
            Height = 3f;
            Color = Color.Chocolate;
            glassCover = new XNACS1Rectangle(Center, Width + 0.6f, Height + 0.6f, "barcover2");
            float positionBuffer = Width / 3f;
            float halfwayInterval = positionBuffer / 2f;
            // Slot centers are at the middle of each third of the width, e.g. with width 15 they
            // are 2.5, 7.5 and 12.5 from the left edge.
            arrPositions[0] = new Vector2(positionBuffer - halfwayInterval + MinBound.X, Center.Y);
            arrPositions[1] = new Vector2((positionBuffer * 2) - halfwayInterval + MinBound.X, Center.Y);
            arrPositions[2] = new Vector2((positionBuffer * 3) - halfwayInterval + MinBound.X, Center.Y);
            mCurrentStool = kMinStool;
            mCurrentPoops = 0;
            mPooQueue = new Queue<Poop>();
        }
        //update 
        public void Update()
        {
            //update states
            float positionBuffer = Width / 3f;
            float halfwayInterval = positionBuffer / 2f;
            Center = new Vector2(XNACS1Base.World.WorldMin.X + Width / 2 + 1.5f, XNACS1Base.World.WorldMax.Y - 10);
            arrPositions[0].X = positionBuffer - halfwayInterval + MinBound.X;
            arrPositions[1].X = (positionBuffer * 2) - halfwayInterval + MinBound.X;
            arrPositions[2].X = (positionBuffer * 3) - halfwayInterval + MinBound.X;
            glassCover.Center = Center;
            for (int ii = 0; ii < mPooQueue.Count; ii++)
            {
                //iterate through our 3 positions, finding those that aren't nulls based on queue size
                //increment from the back of the queue
                Poop poop = mPooQueue.ElementAt(ii);
                // The oldest poop (front of the queue) takes the rightmost slot; newer ones fill
                // leftward.
                poop.Center = this.arrPositions[(mPooQueue.Count - 1) - ii];
            }
        }
        //stoolpool data methods.
        public void AddStool(Plant.PlantType mType)
        {
            float newValue = mCurrentStool + kStoolGain;
            if (newValue <= kMaxStool)
            {
                // A poop is added only when the stool total crosses a multiple of 5, with at most
                // 15 total.
                mCurrentPoops = (int)(mCurrentStool / kStoolGain);
                int newPoops = (int)(newValue / kStoolGain);
                if (newPoops > mCurrentPoops)
                    AddPoop(mType);
                mCurrentStool = newValue;
                CenterX = XNACS1Base.World.WorldDimension.X / 2f + this.Width / 2f;
            }
        }
        //add poop from a plant
        public void AddPoop(Plant.PlantType mType)
        {
            Poop newPoop = new Poop(mType);
            mPooQueue.Enqueue(newPoop);
            newPoop.ShouldTravel = false;
            newPoop.TopOfAutoDrawSet();
            mCurrentPoops++;
            foreach(Poop poop in this.mPooQueue)
            {
                poop.CenterX += kPoopWidth;
            }
            newPoop.CenterX = XNACS1Base.World.WorldDimension.X / 2f + kPoopWidth;
            newPoop.CenterY = this.CenterY;
            glassCover.TopOfAutoDrawSet();
        }
        //check if our queue has any poops
        public bool hasPoop()
        {
            return mCurrentPoops > 0;
        }
        //drop a poop from our queue
        public Poop DropPoop()
        {
            mCurrentStool -= kStoolGain;
            // Shifts the bar by half the gain per drop.
            CenterX -= (kStoolGain / 2);
            mCurrentPoops--;
            return mPooQueue.Dequeue();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;
namespace landaTra
{
    /* 
     * Mound class: represent the dirt a plant grows out of, gives plants to bugly
     * to then eat and control seed generation
    */
    public class Mound : XNACS1Rectangle
    {
        public Plant currentPlant; //current plant in the mound
        private int sproutTicks; //depreciating value between new plants
        private int ResetTicks = 250; //how long we wait before new plants
        private List<Seed> seedPool = new List<Seed>(); //store seeds from poops that hit this mound
        public Mound(int index, Vector2 boxCenter, float boxWidth, float leftX, int numMounds) //create a mound, placed by its index within the box dimensions
        {
            Width = boxWidth / numMounds;
            Center = new Vector2(index * Width + Width / 2 + leftX, boxCenter.Y);
            Color = Color.BlanchedAlmond;
            sproutTicks = ResetTicks;
            Visible = false;
        }
        public bool InsertPlant(Plant.PlantType type, Plant.LifeStage stage) //insert a lifestage of plant type
        {
            if (currentPlant == null)
            {
                // Gives the plant a random 50 to 279 ticks left in its starting stage.
                Random rand = new Random();
                int nextTicks = rand.Next(50, 280);
                if (type == Plant.PlantType.Weed)
                    currentPlant = new Weed(Center, stage, nextTicks);
                else currentPlant = new Plant(Center, type, stage, nextTicks);
                return true;
            }
            else return false;

        }
        public bool GrowNewPlant() //grow a new plant from a random seed in the pool
        {
            if (currentPlant == null && seedPool.Count > 0)
            {
                // Picks any seed in the pool with equal chance and removes it, so each seed grows
                // at most one plant.
                int popResult = landaTra.BuglyGame.rand.Next(0, seedPool.Count);
                Seed insert = seedPool.ElementAt(popResult);
                if (insert.SeedType != Plant.PlantType.Weed)                    
                    currentPlant = new Plant(Center, insert.SeedType, Plant.LifeStage.Sapling);
                else
                    currentPlant = new Weed(Center, Plant.LifeStage.Sapling);
                seedPool.RemoveAt(popResult);
                return true;
            }
            else return false;
        }
        public void PoopCollide(Poop poop) //add new seeds given to us from that poop ot our seedpool stack
        {
            //if it is not a weed poop play the splat sfx
            if(poop.mPoopType != Plant.PlantType.Weed)
                XNACS1Base.PlayACue("poopsplats");
            //then the seeds out
            for(int ii = 0; ii < poop.mNumSeeds; ii++)
            {
                seedPool.Add(new Seed(poop.mPoopType));
            }
        }
        public void Update() //update the plant state
        {
            if (currentPlant == null) //if we have a null plant we should be sprouting, or about to start sprouting
            {
                // The countdown stops at zero; with seeds it grows a plant at once, otherwise the
                // full wait restarts.
                if (sproutTicks == 0) //otherwise we are in the sprout state, grown a new plant if there are plants to grow
                { 
                    if (seedPool.Count > 0)
                        GrowNewPlant();
                    else //otherwise restart the wait for a seed
                        sproutTicks = ResetTicks;
                }
                else sproutTicks--; //otherwise there's nothing to do but decrement our ticks
            }
            else //otherwise we are updating the non-null plant
            {
                currentPlant.Update();
                // Zero or below decomposes the plant, since a burnt mature weed counts down by two.
                if (currentPlant.deathTicks <= 0) //if our current plant is ready to be decomposed, do it
                {
                    // Leaves are removed from the back so that RemoveAt does not shift the indexes
                    // still to visit.
                    for (int ii = currentPlant.mLeafSet.Count - 1; ii >= 0; ii--)
                    {
                        currentPlant.mLeafSet.ElementAt(ii).RemoveFromAutoDrawSet();
                        currentPlant.mLeafSet.RemoveAt(ii);
                    }
                    if (currentPlant.type == Plant.PlantType.Weed)  //if it's a weed it needs tlc to get rid of the chaser
                    {
                        Weed currWeed = (Weed)currentPlant;
                        // A weed's chaser is removed from drawing with the plant so it does not
                        // linger after the weed is gone.
                        if(currWeed.chaser != null)
                        {
                            currWeed.chaser.RemoveFromAutoDrawSet();        
                            currWeed.chaser = null;
                        }
                        currWeed = null;
                    }
                    currentPlant.RemoveFromAutoDrawSet();               //remove whats left of the plant from the automatic draw set
                    currentPlant = null;                                
                    sproutTicks = ResetTicks;
                }
            }
        }
    }    
}

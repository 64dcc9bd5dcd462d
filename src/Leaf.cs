using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;
namespace landaTra
{
    /*
     * Leaf is a subclass of XNACS1Rectangle for Leafs of Plants.
     * Stores the plant type and if it is bitten.
     */
    public class Leaf : XNACS1Rectangle
    {
        //variables that store plant type and if the leaf has been bitten
        public bool isBitten;
        public Plant.PlantType type;
        /// <summary>
        /// All three constructors start unbitten; the first two fix the size at 15 by 10.
        /// </summary>
        public Leaf(Vector2 center, Plant.PlantType plantType, Color color)
        {
            isBitten = false;
            type = plantType;
            Width = 15f;
            Height = 10f; 
            Center = center;
            Color = color;
            
        }
        public Leaf(Vector2 center, Plant.PlantType plantType, String texture)
        {
            isBitten = false;
            type = plantType;
            Width = 15f;
            Height = 10f;
            Center = center;
            Texture = texture;
        }
        public Leaf(Vector2 center, Plant.PlantType plantType, String texture, float width, float height)
        {
            isBitten = false;
            type = plantType;
            Width = width;
            Height = height;
            Center = center;
            Texture = texture;
        }
        //the rules that make a leaf eligible for landing
        //true if bugly is slow enough, not rising, above the leaf and near its middle, and the leaf is not bitten
        public bool land(Bugly mBugly)
        {
            // A bitten leaf is gone and never landable; the X test allows up to two thirds of the
            // leaf width either side of its center, e.g. 10 for a 15 wide leaf.
            return mBugly.Velocity.Length() <= BuglyGame.LandingVelocity
                && Math.Sign(mBugly.VelocityY) < 1
                && (mBugly.CenterY + mBugly.Radius) > CenterY
                && Math.Abs(mBugly.CenterX - this.CenterX) < (.66f * (this.MaxBound.X - this.MinBound.X))
                && !isBitten;
        }
    }
}

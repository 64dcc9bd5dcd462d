// Stand-in for the XNACS1Lib library, which is not available: the drawable shapes the game builds
// on, written from the game's calls alone. Drawing itself is done by XNACS1Base on MonoGame.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    public abstract class XNACS1Primitive
    {
        /// <summary>Drawn in this order by XNACS1Base, first in drawn first.</summary>
        internal static readonly List<XNACS1Primitive> AutoDrawSet = new List<XNACS1Primitive>();

        protected static World World { get { return XNACS1Base.World; } }

        private Vector2 mVelocity;
        private float mSpeed;

        public Vector2 Center;
        public float RotateAngle;
        public bool ShouldTravel;
        public Color Color = Color.White;
        public bool Visible = true;
        public string Texture = "";

        protected XNACS1Primitive()
        {
            AddToAutoDrawSet();
        }

        public void AddToAutoDrawSet()
        {
            if (!AutoDrawSet.Contains(this))
                AutoDrawSet.Add(this);
        }

        public void RemoveFromAutoDrawSet()
        {
            AutoDrawSet.Remove(this);
        }

        public void TopOfAutoDrawSet()
        {
            if (AutoDrawSet.Remove(this))
                AutoDrawSet.Add(this);
        }

        public float CenterX { get { return Center.X; } set { Center.X = value; } }
        public float CenterY { get { return Center.Y; } set { Center.Y = value; } }

        public Vector2 Velocity
        {
            get { return mVelocity; }
            set { mVelocity = value; mSpeed = value.Length(); }
        }
        public float VelocityX { get { return mVelocity.X; } set { Velocity = new Vector2(value, mVelocity.Y); } }
        public float VelocityY { get { return mVelocity.Y; } set { Velocity = new Vector2(mVelocity.X, value); } }

        /// <summary>Kept apart from the velocity, so a speed set while standing still holds for the
        /// direction set later.</summary>
        public float Speed
        {
            get { return mSpeed; }
            set
            {
                mSpeed = value;
                if (mVelocity != Vector2.Zero)
                    mVelocity = Vector2.Normalize(mVelocity) * value;
            }
        }

        public Vector2 VelocityDirection
        {
            set { mVelocity = Vector2.Normalize(value) * mSpeed; }
        }

        public bool HasNonZeroVelocity()
        {
            return mVelocity != Vector2.Zero;
        }

        /// <summary>The unit vector at RotateAngle, counter-clockwise in degrees.</summary>
        public Vector2 FrontDirection
        {
            get
            {
                float radians = MathHelper.ToRadians(RotateAngle);
                return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
            }
        }

        /// <summary>The size drawn: a rectangle's Width by Height, a circle's 2R square.</summary>
        internal abstract Vector2 Size { get; }

        public bool Collided(XNACS1Primitive other)
        {
            XNACS1Circle circle = this as XNACS1Circle ?? other as XNACS1Circle;
            XNACS1Primitive shape = circle == this ? other : this;
            if (circle == null)
                return false; // two rectangles: never asked by the game
            if (shape is XNACS1Circle round)
                return Vector2.Distance(circle.Center, round.Center) < circle.Radius + round.Radius;
            // The circle's center in the rectangle's own frame, then the nearest point of the box.
            Vector2 local = Vector2.Transform(circle.Center - shape.Center,
                Matrix.CreateRotationZ(-MathHelper.ToRadians(shape.RotateAngle)));
            Vector2 half = shape.Size / 2;
            Vector2 nearest = Vector2.Clamp(local, -half, half);
            return Vector2.Distance(local, nearest) < circle.Radius;
        }
    }

    public class XNACS1Circle : XNACS1Primitive
    {
        public float Radius = 1f;

        internal override Vector2 Size { get { return new Vector2(2 * Radius); } }
    }

    public class XNACS1Rectangle : XNACS1Primitive
    {
        public float Width = 1f;
        public float Height = 1f;

        public XNACS1Rectangle() { }

        public XNACS1Rectangle(Vector2 center, float width, float height)
        {
            Center = center;
            Width = width;
            Height = height;
        }

        public XNACS1Rectangle(Vector2 center, float width, float height, string texture)
            : this(center, width, height)
        {
            Texture = texture;
        }

        /// <summary>A bar along the segment: as long as the segment, as thick as width.</summary>
        public XNACS1Rectangle(Vector2 from, Vector2 to, float width, string texture)
            : this((from + to) / 2, Vector2.Distance(from, to), width, texture)
        {
            RotateAngle = MathHelper.ToDegrees((float)Math.Atan2(to.Y - from.Y, to.X - from.X));
        }

        internal override Vector2 Size { get { return new Vector2(Width, Height); } }

        public Vector2 MinBound { get { return Center - Size / 2; } }
        public Vector2 MaxBound { get { return Center + Size / 2; } }
        public Vector2 LowerLeft { get { return MinBound; } }
    }
}

/*
 * Controls which part of the XNACS1 world is on screen by resetting the world coordinate system.
 * The constructor centers a 16:9 view on a point. MoveCamera shifts the view and clamps it to the
 * left and right edges of the background. ZoomBy widens or narrows the view around its center.
 * KeepPointInSafeZone works out how far a point has strayed past the side margins and hands that
 * shift to MoveCamera.
 */
using System;
using Microsoft.Xna.Framework;
using XNACS1Lib;
namespace landaTra
{
    public class Camera
    {
        private float mSafeZone = 0.3f;
        //create camera
        public Camera(Vector2 focusCenter, float worldWidth)
        {
            Vector2 mlowLeft = new Vector2();
            // The height keeps a 16:9 shape, so a width of 160 gives 90, and the low-left corner
            // sits half of each away from the focus point.
            float tWorldHeight = worldWidth * 9f / 16f;
            mlowLeft.X = focusCenter.X - worldWidth / 2f;
            mlowLeft.Y = focusCenter.Y - tWorldHeight / 2f;
            XNACS1Base.World.SetWorldCoordinate(mlowLeft, worldWidth);
        }
        //move the camera by delta, kept within the bounds of the background
        public void MoveCamera(Vector2 delta)
        {
            if (Math.Sign(delta.X) < 0)
            {
                // This is the room left between the view's left edge and the background's left
                // edge; a bigger move snaps the view's lower-left to the background's lower-left
                // instead.
                float maxDeltaAllowed = (XNACS1Base.World.WorldMin.X - BuglyGame.mBackground.MinBound.X);

                if (maxDeltaAllowed < Math.Abs(delta.X))
                    XNACS1Base.World.SetWorldCoordinate(BuglyGame.mBackground.LowerLeft, (XNACS1Base.World.WorldDimension.X));
                else
                    XNACS1Base.World.SetWorldCoordinate(XNACS1Base.World.WorldMin + delta, XNACS1Base.World.WorldDimension.X);
            }
            else
            {
                // This mirrors the left case: a move past the remaining room puts the view's right
                // edge on the background's right edge.
                float maxDeltaAllowed = (BuglyGame.mBackground.MaxBound.X - XNACS1Base.World.WorldMax.X);
                if (maxDeltaAllowed < Math.Abs(delta.X))
                {
                    Vector2 newLoc = new Vector2(BuglyGame.mBackground.MaxBound.X - XNACS1Base.World.WorldDimension.X, 0);

                    XNACS1Base.World.SetWorldCoordinate(newLoc, XNACS1Base.World.WorldDimension.X);
                }
                else
                    XNACS1Base.World.SetWorldCoordinate(XNACS1Base.World.WorldMin + delta, XNACS1Base.World.WorldDimension.X);
            }
        }
        public void ZoomBy(float deltaX)
        {
            //create zoom function
            float newWidth = XNACS1Base.World.WorldDimension.X + deltaX;
            float newHeight = newWidth * 9f / 16f;
            // Half the growth goes to each side so the center stays put; widening 160 to 176 moves
            // the left edge 8 to the left.
            float changeInWidth = 0.5f * (newWidth - XNACS1Base.World.WorldDimension.X);
            float changeInHeight = 0.5f * (newHeight - XNACS1Base.World.WorldDimension.Y);
            Vector2 Lowleft = XNACS1Base.World.WorldMin - new Vector2(changeInWidth, changeInHeight);
            XNACS1Base.World.SetWorldCoordinate(Lowleft, newWidth);
            XNACS1Base.EchoToTopStatus("Center=" + ((XNACS1Base.World.WorldMax + XNACS1Base.World.WorldMin) * .5f) + "  Dimension:" + XNACS1Base.World.WorldDimension);
        }

        public float SafeZonePercentage
        {
            //safezone percentage getter and setters
            get { return mSafeZone; }
            set
            {
                mSafeZone = value;
                // The part of the view kept on each side of the safe zone, clamped to the range 0
                // to 0.45 so the two sides never cross.
                if (mSafeZone > 0.45f)
                    mSafeZone = 0.45f;
                if (mSafeZone < 0f)
                    mSafeZone = 0f;
            }
        }

        public void KeepPointInSafeZone(Vector2 pt)
        {
            //figures out how much to center our camera on
            Vector2 safeZoneDistance = SafeZonePercentage * XNACS1Base.World.WorldDimension;
            Vector2 delta = Vector2.Zero;
            // For a view from 0 to 160 with a 0.3 safe zone, the right margin is at 112, so a
            // point at 120 gives a shift of 8 to the right.
            float lRightDistance = pt.X - (XNACS1Base.World.WorldMax.X - safeZoneDistance.X);
            if (lRightDistance > 0)
                delta.X = lRightDistance;
            else
            {
                // The left margin is only tested when the point is not past the right one; it
                // yields a negative shift, and a point between the margins leaves delta at zero.
                float lLeftDistance = XNACS1Base.World.WorldMin.X + safeZoneDistance.X - pt.X;
                if (lLeftDistance > 0)
                    delta.X = -lLeftDistance;
            }
            MoveCamera(delta);
        }        
    }
}

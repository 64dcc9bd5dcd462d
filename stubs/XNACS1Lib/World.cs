// Stand-in for the XNACS1Lib library, which is not available: the visible part of the world, in
// world units with y up, and the clamp that keeps a shape inside it.
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    public enum BoundCollideStatus
    {
        CollideNone,
        OnTop,
        OnBottom,
        OnLeft,
        OnRight
    }

    public class World
    {
        public Vector2 WorldMin { get; private set; }
        public Vector2 WorldDimension { get; private set; }
        public Vector2 WorldMax { get { return WorldMin + WorldDimension; } }

        public World()
        {
            SetWorldCoordinate(Vector2.Zero, 100f);
        }

        /// <summary>The height follows from the window's 16:9.</summary>
        public void SetWorldCoordinate(Vector2 lowerLeft, float width)
        {
            WorldMin = lowerLeft;
            WorldDimension = new Vector2(width, width * 9f / 16f);
        }

        /// <summary>Moves p back inside by its extent; an edge in y is told before one in x.</summary>
        public BoundCollideStatus ClampAtWorldBound(XNACS1Primitive p)
        {
            Vector2 half = p.Size / 2;
            Vector2 min = WorldMin + half, max = WorldMax - half;
            BoundCollideStatus status = BoundCollideStatus.CollideNone;
            if (p.CenterX < min.X) { p.CenterX = min.X; status = BoundCollideStatus.OnLeft; }
            if (p.CenterX > max.X) { p.CenterX = max.X; status = BoundCollideStatus.OnRight; }
            if (p.CenterY < min.Y) { p.CenterY = min.Y; status = BoundCollideStatus.OnBottom; }
            if (p.CenterY > max.Y) { p.CenterY = max.Y; status = BoundCollideStatus.OnTop; }
            return status;
        }
    }
}

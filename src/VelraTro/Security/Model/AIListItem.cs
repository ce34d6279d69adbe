/*
 * One detected alarm: its kind and box in snapshot pixels; Location builds a new rectangle on
 * every read, e.g. (10, 20, 40, 60).
 */
using VelraTro.Model;
using System.Drawing;

namespace VelraTro.Security.Model
{
    public class AIListItem : BaseImageEntity
    {
        public AIType Type { get; set; }

        public int PositionX { get; set; }

        public int PositionY { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public Rectangle Location => new Rectangle(PositionX, PositionY, Width, Height);
    }
}

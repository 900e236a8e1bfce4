using Microsoft.Xna.Framework;

namespace Harbor.Parts
{
    public class Helper
    {
        /// <summary>
        /// Keeps the color's red, green and blue and sets its alpha to percent: 0 is transparent,
        /// 1 is opaque.
        /// </summary>
        public Color Blend(Color color, float percent)
        {
            return new Color(color, percent);
        }
    }
}

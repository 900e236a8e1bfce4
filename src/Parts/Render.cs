using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Harbor.Parts
{
    public class Render
    {
        /// <summary>
        /// Draws the sprite's texture over the rectangle at Location of Size, tinted by Color and
        /// turned by currentRotation, with the sprite's own blending and effect.
        /// </summary>
        public void DrawSprite(Sprite sprite)
        {
            SpriteBatch spriteBatch = Services.Special.spriteBatch;
            spriteBatch.Begin(SpriteSortMode.Deferred, sprite.blending, null, null, null, sprite.effect);
            Rectangle area = new Rectangle((int)sprite.Location.X, (int)sprite.Location.Y, (int)sprite.Size.X, (int)sprite.Size.Y);
            spriteBatch.Draw(sprite.Texture, area, null, sprite.Color, sprite.currentRotation, Vector2.Zero, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}

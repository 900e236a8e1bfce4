/*
 * Holds in public fields the sprite batch, graphics manager, content manager, window and screen
 * manager passed to its constructor, so that other parts reach them through one object;
 * Render.DrawSprite takes its sprite batch from here.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Harbor.Parts
{
    /// <summary>
    /// Keeps the graphics, content and window handles that the game hands to Services.Initialize.
    /// </summary>
    public class Special
    {
        public SpriteBatch spriteBatch;
        public GraphicsDeviceManager Graphics;
        public ContentManager Content;
        public GameWindow Window;
        public ScreenManager screenManager;
        /// <summary>
        /// Stores each argument as given, null included; the tests pass null for all five.
        /// </summary>
        public Special(SpriteBatch spriteBatch, GraphicsDeviceManager Graphics, ContentManager Content, GameWindow Window, ScreenManager screenManager)
        {
            this.spriteBatch = spriteBatch;
            this.Graphics = Graphics;
            this.Content = Content;
            this.Window = Window;
            this.screenManager = screenManager;
        }
    }
}

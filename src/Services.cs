/*
 * A static registry through which other code reaches audio, input, rendering and other helpers.
 * Initialize must run once before any of them is used; it builds Special first from the graphics,
 * content, window and screen objects, then builds the rest. Update only forwards the frame time to
 * Input.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Harbor
{
    public static class Services
    {
        public static Parts.Audio Audio;
        public static Parts.Helper Helper;
        public static Parts.Input Input;
        public static Parts.Physics Physics;
        public static Parts.Render Render;
        public static Parts.Settings Settings;
        public static Parts.Special Special;
        public static Parts.Store Store;
        public static void Initialize(SpriteBatch spriteBatch, GraphicsDeviceManager Graphics, ContentManager Content, GameWindow Window, ScreenManager screenManager)
        {
            Special = new Parts.Special(spriteBatch, Graphics, Content, Window, screenManager);
            Settings = new Parts.Settings();
            Input = new Parts.Input();
            Render = new Parts.Render();
            Helper = new Parts.Helper();
            Physics = new Parts.Physics();
            Store = new Parts.Store();
        }
        public static void Update(GameTime gameTime){ Input.Update(gameTime); }
    }
}

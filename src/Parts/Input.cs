using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Harbor.Parts
{
    public class Input
    {
        /// <summary>
        /// KeyDown: while the key is held. KeyPress: only on the frame it goes down. Advanced: on
        /// the frame it goes down, then again every repeatInterval ms while it stays held.
        /// </summary>
        public enum retrieveMethod { KeyDown, KeyPress, Advanced }
        public double repeatInterval = 150;
        public KeyboardState oldState;
        public KeyboardState newState;
        public double time = 0;
        private Dictionary<Keys, double> lastRepeat = new Dictionary<Keys, double>();

        public void Update(GameTime gameTime)
        {
            oldState = newState;
            newState = Keyboard.GetState();
            time = gameTime.TotalGameTime.TotalMilliseconds;
        }
        public bool IsPressed(Keys key, retrieveMethod method)
        {
            if (method == retrieveMethod.KeyDown)
                return newState.IsKeyDown(key);
            bool pressed = newState.IsKeyDown(key) && oldState.IsKeyUp(key);
            if (method == retrieveMethod.KeyPress)
                return pressed;
            double last;
            lastRepeat.TryGetValue(key, out last);
            if (pressed || (newState.IsKeyDown(key) && time - last >= repeatInterval))
            {
                lastRepeat[key] = time;
                return true;
            }
            return false;
        }
    }
}

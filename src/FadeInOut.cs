/*
 * Three sprite effects step a blend amount by 0.01 on each Update and write Services.Helper.Blend
 * of the sprite's current color back into the sprite. FadeIn counts up from its start value to its
 * end value, FadeOut counts down from end to start, and FadeInOut switches between one of each.
 * StartEffect must run before Update, because StartEffect is what binds the sprite that Update
 * writes to.
 */
using Microsoft.Xna.Framework;
using Harbor.Parts;

namespace Harbor
{
    public class FadeIn : SpriteEffect
    {
        public Color color;
        public float startPercent = 0;
        public float endPercent = 1;
        /// <summary>
        /// Starts at startPercent and rises by 0.01 per Update, so going from 0 to 1 takes about
        /// 100 calls.
        /// </summary>
        public float currentPercent = 0;
        public FadeIn(float startPercent, float endPercent)
        {
            this.startPercent = startPercent;
            this.currentPercent = startPercent;
            this.endPercent = endPercent;
            ID = "FadeIn";
        }
        /// <summary>
        /// Applies the start blend at once, so the first frame already shows it. The base call must
        /// come first because it binds the sprite.
        /// </summary>
        public override void StartEffect(GameTime gameTime, Sprite sprite)
        {
            base.StartEffect(gameTime, sprite);
            color = sprite.Color;
            color = Services.Helper.Blend(color, startPercent);
            sprite.Color = color;
        }
        public override void EndEffect(GameTime gameTime)
        {
            base.EndEffect(gameTime);
        }
        public override void Update(GameTime gameTime)
        {
            color = sprite.Color;
            color = Services.Helper.Blend(color, currentPercent);
            sprite.Color = color;
            currentPercent += 0.01f;
            // Sprite.Update checks Done right after this call and removes the effect from Shaders.
            if(currentPercent >= endPercent)
            Done = true;
            base.Update(gameTime);
        }

    }
    public class FadeOut : SpriteEffect
    {
        public Color color;
        public float startPercent = 0;
        public float endPercent = 1;
        public float currentPercent = 0;
        public FadeOut(float startPercent, float endPercent)
        {
            this.startPercent = startPercent;
            // Counts down from endPercent, the reverse of FadeIn.
            this.currentPercent = endPercent;
            this.endPercent = endPercent;
            ID = "FadeOut";
        }
        public override void StartEffect(GameTime gameTime, Sprite sprite)
        {
            base.StartEffect(gameTime, sprite);
            color = sprite.Color;
            color = Services.Helper.Blend(color, endPercent);
            sprite.Color = color;
        }
        public override void EndEffect(GameTime gameTime)
        {
            base.EndEffect(gameTime);
        }
        public override void Update(GameTime gameTime)
        {
            color = sprite.Color;
            color = Services.Helper.Blend(color, currentPercent);
            sprite.Color = color;
            currentPercent -= 0.01f;
            if (currentPercent <= startPercent)
                Done = true;
            base.Update(gameTime);
        }

    }

    /// <summary>
    /// Update never sets Done, so this effect keeps cycling until Sprite.EndEffect removes it by
    /// the FadeInOut ID.
    /// </summary>
    public class FadeInOut : SpriteEffect
    {
        public Color color;
        private FadeIn fadeIn;
        private FadeOut fadeOut;
        public float startPercent = 0;
        public float endPercent = 1;
        public float currentPercent = 0;
        private bool fadingIn = true;
        public FadeInOut(float startPercent, float endPercent)
        {
            ID = "FadeInOut";
            this.startPercent = startPercent;
            this.currentPercent = startPercent;
            this.endPercent = endPercent;
            fadeIn = new FadeIn(startPercent, endPercent);
            fadeOut = new FadeOut(startPercent, endPercent);
        }
        public override void StartEffect(GameTime gameTime, Sprite sprite)
        {
            base.StartEffect(gameTime, sprite);
            // Passes a null time, which FadeIn.StartEffect and the base never read. Only fadeIn
            // starts now; fadeOut starts when fadeIn finishes.
            fadeIn.StartEffect(null, sprite);
            color = sprite.Color;
        }
        public override void EndEffect(GameTime gameTime)
        {
            base.EndEffect(gameTime);
        }
        public override void Update(GameTime gameTime)
        {
            if (fadingIn)
            {
                fadeIn.Update(gameTime);
                if (fadeIn.Done)
                {
                    fadingIn = false;
                    // A fresh child replaces the finished one so that its count and Done flag
                    // start over for the next cycle.
                    fadeIn = new FadeIn(startPercent, endPercent);
                    fadeOut.StartEffect(gameTime, sprite);
                }
            }
            else
            {
                fadeOut.Update(gameTime);
                if (fadeOut.Done)
                {
                    fadingIn = true;
                    fadeOut = new FadeOut(startPercent, endPercent);
                    fadeIn.StartEffect(gameTime, sprite);
                }
            }
            base.Update(gameTime);
        }

    }
}

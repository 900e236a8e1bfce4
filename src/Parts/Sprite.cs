/*
 * A sprite holds a texture, position, size, per-call velocity and rotation step, tint color, and a
 * list of running SpriteEffects that change it over time. Each Update moves and turns the sprite
 * once, then advances every effect and drops those that report Done. Draw hands the sprite to
 * Services.Render. SpriteEffect is the base those effects extend: StartEffect binds it to a
 * sprite, and Update does the work.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Harbor.Parts
{
    public class Sprite
    {
        public Texture2D Texture;

        public Vector2 Location;
        public Vector2 Size;
        public Vector2 Velocity;

        public Color Color = Color.White;

        public Effect effect;
        public BlendState blending = BlendState.NonPremultiplied;

        public float currentRotation = 0;
        public float rotationAmount = 0;

        public bool isSolid = true;

        public List<Flag> Flags = new List<Flag>();
        public List<SpriteEffect> Shaders = new List<SpriteEffect>();

        public Sprite(Texture2D Texture, Vector2 Location, Vector2 Size)
        {
            this.Texture = Texture;
            this.Location = Location;
            this.Size = Size;
            Velocity = Vector2.Zero;
        }
        public Sprite(Texture2D Texture, Vector2 Location, Vector2 Size, Vector2 Velocity, Color Color)
        {
            this.Texture = Texture;
            this.Location = Location;
            this.Size = Size;
            this.Velocity = Velocity;
            this.Color = Color;
        }

        public Sprite(Texture2D Texture, Vector2 Location, Vector2 Size, Vector2 Velocity, Color Color, float currentRotation, float rotationAmount)
        {
            this.Texture = Texture;
            this.Location = Location;
            this.Size = Size;
            this.Velocity = Velocity;
            this.currentRotation = currentRotation;
            this.Color = Color;
            this.rotationAmount = rotationAmount;
        }

        public void worldSetUp(bool isSolid, Effect effect)
        {
            this.isSolid = isSolid;
            this.effect = effect;
        }

        /// <summary>
        /// Movement is per call and is not scaled by elapsed time: a Velocity of (2,0) moves the
        /// sprite 2 units on each Update.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if(rotationAmount != 0)
            currentRotation += rotationAmount;
            if(Velocity != Vector2.Zero)
            Location += Velocity;
            for (int i = 0; i < Shaders.Count; i++)
            {
                Shaders[i].Update(gameTime);
                if (Shaders[i].Done)
                {
                    Shaders.RemoveAt(i);
                    // Steps back after a removal so the effect that shifted into slot i is not
                    // skipped.
                    i--;
                }
            }
        }
        public void Draw(GameTime gameTime)
        {
            Services.Render.DrawSprite(this);
        }

        /// <summary>
        /// Returns the content of the first flag with this title, or an empty string when no flag
        /// matches.
        /// </summary>
        public string getFlagContent(string title)
        {
            foreach (Flag flag in Flags)
            {
                if (flag.FlagTitle == title)
                    return flag.FlagContent;
            }
            return "";
        }
        /// <summary>
        /// Removes every effect with this ID, Done or not, without calling its EndEffect.
        /// </summary>
        public void EndEffect(string id)
        {
            for (int i = 0; i < Shaders.Count; i++)
            {
                if (Shaders[i].ID == id)
                {
                    Shaders.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    public class Flag
    {
        public string FlagTitle = "";
        public string FlagContent = "";
    }
    public class SpriteEffect
    {
        public bool Done = false;
        public string ID = "";
        /// <summary>
        /// Set by StartEffect. Subclass Update methods read it, so StartEffect must be called
        /// first.
        /// </summary>
        public Sprite sprite;
        public virtual void StartEffect(GameTime gameTime, Sprite sprite)
        {
            this.sprite = sprite;
        }
        public virtual void EndEffect(GameTime gameTime) { }
        public virtual void Update(GameTime gameTime) { }
    }
}

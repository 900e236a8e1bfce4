/*
 * Tests Sprite's per-frame Update, its effect list and its flags, then the alpha curves of FadeIn,
 * FadeOut and FadeInOut. All sprites have no texture and nothing is drawn, so Services is set up
 * with null handles. RunEffect swaps the shared sprite for a still one and records its alpha frame
 * by frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Harbor.Parts;
using Xunit;

namespace Harbor.Tests
{
    public class SpriteTests
    {
        /// <summary>
        /// According to the first test, one Update moves this sprite from (10, 20) to (11, 18) and
        /// turns it from 0 to 0.5.
        /// </summary>
        private Sprite sprite = new Sprite(null, new Vector2(10, 20), new Vector2(4, 4), new Vector2(1, -2), Color.White, 0, 0.5f);

        public SpriteTests()
        {
            Services.Initialize(null, null, null, null, null);
        }

        [Fact]
        public void UpdateMovesTurnsAndRunsEffectsDroppingThoseDone()
        {
            FadeIn fade = new FadeIn(0, 1);
            fade.StartEffect(null, sprite);
            // Two finished effects side by side check that dropping one does not skip the next in
            // the same Update.
            sprite.Shaders.Add(new SpriteEffect { Done = true });
            sprite.Shaders.Add(new SpriteEffect { Done = true });
            sprite.Shaders.Add(fade);
            sprite.Update(null);
            Assert.Equal(new Vector2(11, 18), sprite.Location);
            Assert.Equal(0.5f, sprite.currentRotation);
            Assert.Same(fade, Assert.Single(sprite.Shaders));
            // One frame raises this FadeIn's percent by 0.01, so about 100 frames take it from 0
            // to 1, which matches the 100 steps the fade tests check.
            Assert.Equal(0.01f, fade.currentPercent, 4);
        }

        [Fact]
        public void EndEffectRemovesEveryEffectWithThatId()
        {
            FadeIn fade = new FadeIn(0, 1);
            sprite.Shaders.Add(new FadeInOut(0, 1));
            sprite.Shaders.Add(new FadeInOut(0, 1));
            sprite.Shaders.Add(fade);
            // Effects are matched by the id "FadeInOut": both copies go and the FadeIn stays.
            sprite.EndEffect("FadeInOut");
            Assert.Same(fade, Assert.Single(sprite.Shaders));
        }

        [Fact]
        public void GetFlagContentGivesTheFirstFlagWithThatTitleOrEmpty()
        {
            sprite.Flags.Add(new Flag { FlagTitle = "team", FlagContent = "red" });
            sprite.Flags.Add(new Flag { FlagTitle = "team", FlagContent = "blue" });
            // With duplicate titles the first one added wins; an unknown title gives an empty
            // string, not null.
            Assert.Equal("red", sprite.getFlagContent("team"));
            Assert.Equal("", sprite.getFlagContent("speed"));
        }

        /// <summary>
        /// Starts the effect on a still sprite and gives its alpha after the start and after each
        /// of these frames of Sprite.Update.
        /// </summary>
        private List<int> RunEffect(SpriteEffect effect, int frames)
        {
            // Built without a velocity, so only the effect changes it.
            sprite = new Sprite(null, Vector2.Zero, Vector2.One);
            // Started before the first reading, so alphas[0] is the starting alpha: 0 for FadeIn,
            // 255 for FadeOut.
            effect.StartEffect(null, sprite);
            sprite.Shaders.Add(effect);
            List<int> alphas = new List<int> { sprite.Color.A };
            for (int i = 0; i < frames; i++)
            {
                sprite.Update(null);
                alphas.Add(sprite.Color.A);
            }
            return alphas;
        }

        [Fact]
        public void FadeInRaisesAlphaEachFrameAndEndsDone()
        {
            FadeIn fade = new FadeIn(0, 1);
            List<int> alphas = RunEffect(fade, 110);
            Assert.Equal(0, alphas[0]);
            // Each of frames 2 to 100 must be strictly brighter than the one before; 110 frames
            // leave slack past the roughly 100 that a full fade takes.
            for (int i = 2; i <= 100; i++)
                Assert.True(alphas[i] > alphas[i - 1]);
            Assert.True(alphas[110] > 240);
            Assert.True(fade.Done);
            // A done effect leaves Shaders during Update, so the list ends empty.
            Assert.Empty(sprite.Shaders);
        }

        [Fact]
        public void FadeOutLowersAlphaEachFrameAndEndsDone()
        {
            FadeOut fade = new FadeOut(0, 1);
            List<int> alphas = RunEffect(fade, 110);
            Assert.Equal(255, alphas[0]);
            for (int i = 2; i <= 100; i++)
                Assert.True(alphas[i] < alphas[i - 1]);
            Assert.True(alphas[110] < 15);
            Assert.True(fade.Done);
            Assert.Empty(sprite.Shaders);
        }

        [Fact]
        public void FadeInOutGoesUpThenDownThenUpAndIsNeverDone()
        {
            FadeInOut fade = new FadeInOut(0, 1);
            List<int> alphas = RunEffect(fade, 400);
            // Finds the first bright frame, then the first dark one after it, then a bright one
            // after that, each search starting at the previous match, so the three indices come in
            // order.
            int up = alphas.FindIndex(a => a > 240);
            int down = alphas.FindIndex(up, a => a < 15);
            int upAgain = alphas.FindIndex(down, a => a > 240);
            Assert.True(up > 0 && upAgain > down);
            // FadeInOut keeps cycling, so it never finishes and stays as the only effect.
            Assert.False(fade.Done);
            Assert.Same(fade, Assert.Single(sprite.Shaders));
        }
    }
}

/*
 * Checks the three modes of Input.IsPressed on the Up key with a fake clock. Each Frame advances
 * the time by ms, runs Services.Update, then sets Services.Input.newState to the listed keys, so
 * those keys stand as this frame's state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Harbor.Parts;
using Xunit;

namespace Harbor.Tests
{
    public class InputTests
    {
        private double now = 0;

        public InputTests()
        {
            // Each test starts from a freshly initialized Services, so repeat times from another
            // test carry no weight; nothing here draws, so null handles do.
            Services.Initialize(null, null, null, null, null);
        }

        private void Frame(double ms, params Keys[] keys)
        {
            now += ms;
            // TotalGameTime is the running sum now, which Input.Update copies into time for the
            // repeat check.
            Services.Update(new GameTime(TimeSpan.FromMilliseconds(now), TimeSpan.FromMilliseconds(ms)));
            Services.Input.newState = new KeyboardState(keys);
        }

        private bool Pressed(Input.retrieveMethod method)
        {
            return Services.Input.IsPressed(Keys.Up, method);
        }

        [Fact]
        public void KeyPressIsTrueOncePerPressAndKeyDownWhileHeld()
        {
            Frame(16, Keys.Up);
            Assert.True(Pressed(Input.retrieveMethod.KeyPress));
            Assert.True(Pressed(Input.retrieveMethod.KeyDown));
            Frame(16, Keys.Up);
            Assert.False(Pressed(Input.retrieveMethod.KeyPress));
            Assert.True(Pressed(Input.retrieveMethod.KeyDown));
            // Releasing Up for one frame lets the next frame with Up down count as a new KeyPress.
            Frame(16);
            Assert.False(Pressed(Input.retrieveMethod.KeyPress));
            Assert.False(Pressed(Input.retrieveMethod.KeyDown));
            Frame(16, Keys.Up);
            Assert.True(Pressed(Input.retrieveMethod.KeyPress));
        }

        [Fact]
        public void AdvancedRepeatsAfterItsIntervalWhileHeld()
        {
            Frame(16, Keys.Up);
            Assert.True(Pressed(Input.retrieveMethod.Advanced));
            // The press at t = 16 records 16 for Up; at t = 165 the gap is 149, short of the 150
            // ms interval, and at t = 166 it reaches 150 and repeats.
            Frame(149, Keys.Up);
            Assert.False(Pressed(Input.retrieveMethod.Advanced));
            Frame(1, Keys.Up);
            Assert.True(Pressed(Input.retrieveMethod.Advanced));
            Frame(16);
            Assert.False(Pressed(Input.retrieveMethod.Advanced));
            // At t = 198 only 32 ms have passed since the repeat, but after a release the key
            // counts as freshly pressed at once.
            Frame(16, Keys.Up);
            Assert.True(Pressed(Input.retrieveMethod.Advanced));
        }
    }
}

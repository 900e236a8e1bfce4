/*
 * Runs the real Tetris game object for whole frames, so these tests need a graphics device. They
 * check what a player sees: the first piece on the board, the title text, and the pixels of a
 * drawn sprite. Parallel runs are turned off for the assembly so that test classes do not
 * re-initialize the shared static Services while another test is using it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Harbor.Parts;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Harbor.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartsWithAPieceOnTheBoardAndTheScoreInTheTitle()
        {
            using (Tetris game = new Tetris())
            {
                // About 0.75 s of 60 frames a second: the first piece is due after 0.5 s.
                for (int i = 0; i < 45; i++)
                    game.RunOneFrame();
                int falling = 0;
                int leftmost = TetrisGame.Columns;
                for (int c = 0; c < TetrisGame.Columns; c++)
                    for (int r = 0; r < TetrisGame.Rows; r++)
                        if (game.tetrisGame.field[c, r] == 2)
                        {
                            falling++;
                            leftmost = System.Math.Min(leftmost, c);
                        }
                // Four cells of value 2 make one whole piece; the leftmost is column 5 because
                // every shape has a cell in its grid's column 0 before any turn.
                Assert.Equal(4, falling);
                Assert.Equal(5, leftmost);
                // No row has been cleared, so bodovi is 0.
                Assert.Equal("Tetris - 0", game.Window.Title);
                // The flag is set by hand, and one more frame shows that the next Update picks it
                // up in the title.
                game.tetrisGame.isGameOver = true;
                game.RunOneFrame();
                Assert.Equal("Tetris - game over - 0", game.Window.Title);
            }
        }

        [Fact]
        public void SpriteDrawsThroughServicesRender()
        {
            using (Tetris game = new Tetris())
            {
                // The first frame also sets up the game, so pixel and the sprite batch held by
                // Services exist before the sprite is drawn.
                game.RunOneFrame();
                // An 8x8 target keeps every pixel checkable: a rectangle at (2, 3) of size 4x2
                // covers columns 2 to 5 and rows 3 to 4, which is 8 pixels.
                RenderTarget2D target = new RenderTarget2D(game.GraphicsDevice, 8, 8);
                game.GraphicsDevice.SetRenderTarget(target);
                game.GraphicsDevice.Clear(Color.Transparent);
                new Sprite(game.pixel, new Vector2(2, 3), new Vector2(4, 2), Vector2.Zero, Color.Red).Draw(null);
                game.GraphicsDevice.SetRenderTarget(null);
                Color[] pixels = new Color[64];
                target.GetData(pixels);
                int red = 0;
                for (int i = 0; i < 64; i++)
                    if (pixels[i] == Color.Red)
                    {
                        red++;
                        // Pixels come back row by row, so index i is column i % 8 and row i / 8.
                        Assert.InRange(i % 8, 2, 5);
                        Assert.InRange(i / 8, 3, 4);
                    }
                // Exactly 8 red pixels inside those bounds means the rectangle is filled and
                // nothing spills outside it.
                Assert.Equal(8, red);
            }
        }
    }
}

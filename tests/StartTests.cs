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
                Assert.Equal(4, falling);
                Assert.Equal(5, leftmost);
                Assert.Equal("Tetris - 0", game.Window.Title);
            }
        }
    }
}

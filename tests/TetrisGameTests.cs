/*
 * Drives TetrisGame directly with a fake clock and fake keys, without a window. Frame follows the
 * order of Tetris.Update, Place puts a chosen piece on the board, and Cells and AssertPieceAt read
 * the board back as text. Cells of the falling piece hold 2, settled cells hold 1, and empty cells
 * hold 0. Piece keeps building random Blocks until one has the wanted shape, so a test's layout
 * does not depend on the random draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Harbor.Tests
{
    public class TetrisGameTests
    {
        private TetrisGame game = new TetrisGame();
        /// <summary>
        /// Fake game time in milliseconds; Place copies it into game.delta, and the tests then
        /// expect a fall 1000 ms later.
        /// </summary>
        private double now = 0;

        public TetrisGameTests()
        {
            Services.Initialize(null, null, null, null, null);
        }

        /// <summary>
        /// Runs one frame ms after the last one, with these keys held, as Tetris.Update does.
        /// </summary>
        private void Frame(double ms, params Keys[] keys)
        {
            now += ms;
            GameTime gameTime = new GameTime(TimeSpan.FromMilliseconds(now), TimeSpan.FromMilliseconds(ms));
            Services.Update(gameTime);
            // Set after Services.Update, so these keys stand as this frame's state when the game
            // reads input.
            Services.Input.newState = new KeyboardState(keys);
            game.Update(gameTime);
        }

        /// <summary>
        /// A new Block whose first shape has these two top rows, read left to right.
        /// </summary>
        private static Block Piece(string topRows)
        {
            // Repeats until the random draw gives the wanted shape; a pattern that no shape has
            // would keep it looping.
            while (true)
            {
                Block block = new Block();
                string rows = "";
                for (int r = 0; r < 2; r++)
                    for (int c = 0; c < 4; c++)
                        rows += block.original[c, r] == 2 ? '#' : '.';
                if (rows == topRows)
                    return block;
            }
        }

        /// <summary>
        /// Puts the piece in play at (x, y), its cells written as Insert writes them.
        /// </summary>
        private void Place(Block block, int x, int y)
        {
            game.currentBlock = block;
            game.blockLocation = new Vector2(x, y);
            game.delta = now;
            for (int c = 0; c < 4; c++)
                for (int r = 0; r < 4; r++)
                    if (block.field[c, r] == 2)
                        game.field[x + c, y + r] = 2;
        }

        /// <summary>
        /// The board's cells of this value as "column,row" pairs, column by column.
        /// </summary>
        private string Cells(int value)
        {
            string cells = "";
            for (int c = 0; c < TetrisGame.Columns; c++)
                for (int r = 0; r < TetrisGame.Rows; r++)
                    if (game.field[c, r] == value)
                        cells += c + "," + r + " ";
            // Trim drops the trailing space, so a board with no such cells gives "".
            return cells.Trim();
        }

        /// <summary>
        /// The piece is at (x, y) and the board's 2 cells are exactly its shape there.
        /// </summary>
        private void AssertPieceAt(int x, int y)
        {
            Assert.Equal(new Vector2(x, y), game.blockLocation);
            string cells = "";
            for (int c = 0; c < 4; c++)
                for (int r = 0; r < 4; r++)
                    if (game.currentBlock.field[c, r] == 2)
                        cells += (x + c) + "," + (y + r) + " ";
            // Compared as text, which works because both loops go column by column and then row by
            // row.
            Assert.Equal(cells.Trim(), Cells(2));
        }

        [Fact]
        public void PieceSpawnsAtColumnFiveAndFallsEachIntervalFasterWhileDownIsHeld()
        {
            // At 499 ms there is no piece yet; at 500 ms one appears at column 5, row 0.
            Frame(499);
            Assert.Null(game.currentBlock);
            Frame(1);
            AssertPieceAt(5, 0);
            Frame(999);
            AssertPieceAt(5, 0);
            // It falls one row after another 1000 ms, at t = 1500.
            Frame(1);
            AssertPieceAt(5, 1);
            // With Down held the fall interval is 50 ms: at t = 1549 the piece has not moved, and
            // at t = 1550 it has.
            Frame(49, Keys.Down);
            AssertPieceAt(5, 1);
            Frame(1, Keys.Down);
            AssertPieceAt(5, 2);
        }

        [Fact]
        public void RightAndLeftMoveThePieceOneColumn()
        {
            Place(Piece("####...."), 5, 0);
            Frame(16, Keys.Right);
            AssertPieceAt(6, 0);
            Frame(16);
            Frame(16, Keys.Left);
            AssertPieceAt(5, 0);
        }

        [Theory]
        [InlineData(11, Keys.Right, -1)]
        [InlineData(0, Keys.Left, -1)]
        [InlineData(5, Keys.Right, 9)]
        public void AWallOrASettledCellStopsAMove(int x, Keys key, int settledColumn)
        {
            if (settledColumn >= 0)
                game.field[settledColumn, 0] = 1;
            Place(Piece("####...."), x, 0);
            string settled = Cells(1);
            Frame(16, key);
            AssertPieceAt(x, 0);
            // A refused move must also leave the settled cells untouched.
            Assert.Equal(settled, Cells(1));
        }

        [Fact]
        public void UpTurnsThePieceAndFourTurnsBringItBack()
        {
            Place(Piece("###..#.."), 5, 0);
            string first = Cells(2);
            Frame(16, Keys.Up);
            // Turning the T clockwise puts its ### row upright in grid column 1 with the single
            // cell at (0, 1), giving these cells at (5, 0); the location stays (5, 0) because Turn
            // shifts the shape back into the corner.
            Assert.Equal("5,1 6,0 6,1 6,2", Cells(2));
            AssertPieceAt(5, 0);
            for (int i = 0; i < 3; i++)
            {
                // Up is released for a frame so that the next Up is a fresh press, not a held key.
                Frame(16);
                Frame(16, Keys.Up);
            }
            Assert.Equal(first, Cells(2));
        }

        [Theory]
        [InlineData(12, false)]
        [InlineData(5, true)]
        public void ATurnThatLeavesTheBoardOrOverlapsIsRefused(int x, bool overlap)
        {
            // The flat piece at 5 would turn upright into column 5, rows 0 to 3, where (5, 2) is
            // settled; the upright piece at 12 would turn flat across columns 12 to 15 and reach
            // past the right edge.
            Block block = Piece("####....");
            if (overlap)
                game.field[5, 2] = 1;
            else
                block.Rotate();
            Place(block, x, 0);
            string before = Cells(2);
            int turns = block.rotationAmount;
            Frame(16, Keys.Up);
            Assert.Equal(before, Cells(2));
            // A refused turn must not advance rotationAmount either, or the next turn would skip a
            // shape.
            Assert.Equal(turns, block.rotationAmount);
        }

        [Fact]
        public void ALandedPieceSettles()
        {
            // Rows 18 to 19 put the flat piece one row above the bottom, so the first fall lands
            // it on row 19. The next fall is blocked, so it settles as 1s and no piece stays in
            // play. No row is full, so the score stays 0.
            Place(Piece("####...."), 5, 18);
            Frame(1000);
            AssertPieceAt(5, 19);
            Frame(1000);
            Assert.Null(game.currentBlock);
            Assert.Equal("", Cells(2));
            Assert.Equal("5,19 6,19 7,19 8,19", Cells(1));
            Assert.Equal(0, game.bodovi);
        }

        [Theory]
        [InlineData(1, 10)]
        [InlineData(2, 30)]
        [InlineData(3, 60)]
        [InlineData(4, 200)]
        public void FullRowsClearTheRowsAboveMoveDownAndScore(int rows, int score)
        {
            // Fills the bottom rows in every column but 0, so only the upright piece dropped into
            // column 0 completes them.
            for (int r = TetrisGame.Rows - rows; r < TetrisGame.Rows; r++)
                for (int c = 1; c < TetrisGame.Columns; c++)
                    game.field[c, r] = 1;
            // Loose cells above the full rows, including rows 0 and 1, check that everything above
            // a cleared row moves down, up to the top.
            game.field[3, 15] = 1;
            game.field[7, 0] = 1;
            game.field[8, 1] = 1;
            Block block = Piece("####....");
            block.Rotate();
            Place(block, 0, 16);
            // The piece in rows 16 to 19 cannot fall past the bottom, so it settles and the full
            // rows clear in this frame, scoring 10, 30, 60 or 200 for 1 to 4 rows.
            Frame(1000);
            Assert.Equal(score, game.bodovi);
            // What stays of the upright piece in column 0, and the cells above it up to row 0,
            // move down one row for each row cleared.
            string expected = "";
            // With rows = 1, column 0 keeps rows 17 to 19, and (3, 15), (7, 0) and (8, 1) move to
            // rows 16, 1 and 2.
            for (int r = 16 + rows; r < TetrisGame.Rows; r++)
                expected += "0," + r + " ";
            Assert.Equal(expected + "3," + (15 + rows) + " 7," + rows + " 8," + (1 + rows), Cells(1));
        }

        [Fact]
        public void ASettledCellInTheTopFourRowsEndsTheGameAndNothingMovesAfter()
        {
            // A settled cell on row 4 lets the game go on; on row 3 the spawn at 500 ms ends it
            // instead.
            game.field[0, 4] = 1;
            Frame(500);
            Assert.False(game.isGameOver);
            Assert.NotNull(game.currentBlock);

            // A fresh TetrisGame, while the fake clock carries on from 500 ms.
            game = new TetrisGame();
            game.field[0, 3] = 1;
            Frame(500);
            Assert.True(game.isGameOver);
            // After game over, a long frame with Down and Left held changes nothing: no piece is
            // spawned and the settled cell stays where it was.
            Frame(1000, Keys.Down, Keys.Left);
            Assert.Null(game.currentBlock);
            Assert.Equal("0,3", Cells(1));
            Assert.Equal("", Cells(2));
        }
    }
}

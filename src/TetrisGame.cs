/*
 * Runs a falling-block game on a grid of ints indexed [column, row], with row 0 at the top: 0 is
 * empty, 1 is a settled cell and 2 is a cell of the falling block. On a timer, Update either
 * spawns a new Block at (5,0) or moves the current one down. When the block cannot move, gameStep
 * settles it, clears full rows and adds to bodovi. Every move first tests the new position with
 * assume, then wipes all 2 cells and calls Insert at the new blockLocation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Harbor.Parts;

namespace Harbor
{
    public class TetrisGame
    {
        public const int Columns = 15;
        public const int Rows = 20;
        public Vector2 blockLocation { get { return _blockLocation; } set { _blockLocation = value; } }
        public int[,] field = new int[Columns, Rows];
        /// <summary>
        /// Milliseconds between ticks. UpdateInput sets it to 50 while Down is held and to 1000
        /// otherwise, so the value 500 only applies before the first block exists.
        /// </summary>
        public double dDelta = 500;
        public double delta = 0;
        public Block currentBlock = null;
        public Vector2 _blockLocation = Vector2.Zero;
        private float oldVal= 0.00f;
        public int bodovi = 0;
        private double d = 0;
        public TetrisGame()
        {
            for(int c = 0; c < Columns; c++)
            for (int i = 0; i < Rows; i++)
            {
                field[c,i] = 0;
            }
        }
        private void UpdateInput()
        {
            // Gunjanje blokova lijevo desno
            if (Services.Input.IsPressed(Keys.Right, Input.retrieveMethod.Advanced))
            {
                // The move is tested before any cell changes, so a blocked move leaves the field
                // untouched.
                if (assume(field,currentBlock.field, blockLocation + new Vector2(1, 0), false))
                {
                    blockLocation = new Vector2(blockLocation.X + 1, blockLocation.Y);
                    // Wipes the falling block's old cells. Insert then redraws them at the new
                    // blockLocation, which must be set first because Insert reads it.
                    for (int i = 0; i < Columns; i++)
                        for (int j = 0; j < Rows; j++)
                            if (field[i, j] == 2)
                                field[i, j] = 0;
                    Insert(currentBlock);
                }
            }
            if (Services.Input.IsPressed(Keys.Left, Input.retrieveMethod.Advanced))
            {
                if (assume(field, currentBlock.field, blockLocation + new Vector2(-1, 0), false))
                {
                    blockLocation = new Vector2(blockLocation.X - 1, blockLocation.Y);
                    for (int i = 0; i < Columns; i++)
                        for (int j = 0; j < Rows; j++)
                            if (field[i, j] == 2)
                                field[i, j] = 0;
                    Insert(currentBlock);
                }
            }
            // Ubrzanje padanja blokova
            if (Services.Input.IsPressed(Keys.Down, Input.retrieveMethod.KeyDown))
            {
                dDelta = 50;
            }
            else
            {
                dDelta = 1000;
            }

            if (Services.Input.IsPressed(Keys.Up, Input.retrieveMethod.KeyPress))
            {
                // With rot true, assume tests the rotated shape at the current location, so the
                // block rotates only if the rotated shape fits.
                if (assume(field, currentBlock.field, blockLocation, true))
                {
                    for (int i = 0; i < Columns; i++)
                        for (int j = 0; j < Rows; j++)
                            if (field[i, j] == 2)
                                field[i, j] = 0;
                    currentBlock.Rotate();
                    Insert(currentBlock);
                }
            }
        }

        public bool isGameOver = false;

        public void Update(GameTime gameTime)
        {
            if (!isGameOver)
            {
                if (currentBlock != null)
                {
                    UpdateInput();
                }
                // Equivalent to now - delta >= dDelta: with delta at 3000 and dDelta at 1000, the
                // tick fires at 4000 ms or later.
                if (delta - gameTime.TotalGameTime.TotalMilliseconds <= -dDelta)
                {
                    // Kreiranje novih blokova
                    if (currentBlock == null)
                    {
                        // Any settled cell in the top four rows ends the game before a new block
                        // is spawned.
                        for (int i = 0; i < Columns; i++)
                            for (int j = 0; j < 4; j++)
                                if (field[i, j] == 1)
                                    isGameOver = true;
                        if (!isGameOver)
                        {
                            currentBlock = new Block();
                            blockLocation = new Vector2(5, 0);
                            if (assume(field, currentBlock.field, blockLocation, false))
                                Insert(currentBlock);
                            else
                                isGameOver = true;
                        }
                    }
                    else
                    {
                        gameStep();
                    }
                    // The time is recorded only when a tick fires, so the interval counts from the
                    // last tick and not from the last frame.
                    delta = gameTime.TotalGameTime.TotalMilliseconds;
                }
            }
        }
        private void gameStep()
        {
            if (assume(field, currentBlock.field, blockLocation + new Vector2(0, 1), false))
            {
                for (int i = 0; i < Columns; i++)
                    for (int j = 0; j < Rows; j++)
                        if (field[i, j] == 2)
                            field[i, j] = 0;
                blockLocation = new Vector2(blockLocation.X, blockLocation.Y + 1);
                Insert(currentBlock);
            }
            else
            {
                int brisano = 0;
                for (int j = 0; j < Rows; j++)
                {
                    int filledCells = 0;
                    for (int i = 0; i < Columns; i++)
                    {
                        // The block has landed. This turns its cells into settled ones while
                        // counting, row by row, how many cells are filled.
                        if (field[i, j] == 2)
                            field[i, j] = 1;
                        if (field[i, j] == 1)
                            filledCells++;
                    }
                    if (filledCells == Columns)
                    {
                        brisano++;
                        // Overwrites full row j by copying each row above it down by one, then
                        // empties row 0.
                        for (int c = j - 1; c >= 0; c--)
                        {
                            for (int f = 0; f < Columns; f++)
                            {
                                // Copying from the bottom up moves each row before it can be
                                // overwritten. Row j then holds the old row j-1, which was already
                                // checked and was not full, so moving on to j+1 skips nothing.
                                field[f, c + 1] = field[f, c];
                            }
                        }
                        for (int f = 0; f < Columns; f++)
                            field[f, 0] = 0;
                    }
                }

                // Points depend on how many rows one landing clears: 1 row gives 10, 2 give 30, 3
                // give 60 and 4 give 200. Any other count adds nothing.
                switch (brisano)
                {
                    case 1: bodovi += 10; break;
                    case 2: bodovi += 30; break;
                    case 3: bodovi += 60; break;
                    case 4: bodovi += 200; break;
                }

                // Clearing the block lets the next tick spawn a new one.
                currentBlock = null;
            }
        }

        /// <summary>
        /// Tests a 4x4 shape placed with its top-left corner at location against a copy of net, so
        /// the real field is not changed. Any non-empty shape cell outside the grid fails at once.
        /// Each shape cell is added to the field value under it. A shape value of 2 over a settled
        /// 1 sums to 3 and fails, while 2 over the block's own current 2 gives 4 and passes.
        /// </summary>
        public bool assume(int[,] net, int[,] objs, Vector2 location, bool rot)
        {
            // pretpostavljena mreţa
            int[,] assumedField;
            if (rot)
            {
                // For a rotation, objs is ignored and a clone of currentBlock is rotated instead,
                // so the real block keeps its shape if the test fails.
                Block temp = new Block();
                temp.field = (int[,])currentBlock.field.Clone();
                temp.original = (int[,])currentBlock.original.Clone();
                temp.rotationAmount = currentBlock.rotationAmount;
                temp.rotations = (int[][,])currentBlock.rotations.Clone();
                temp.Rotate();
                assumedField = temp.field;
            }
            else
            {
                assumedField = (int[,])objs.Clone();
            }
            int[,] net2d = (int[,])net.Clone();
            for (int i = (int)location.X; i < 4 + (int)location.X; i++)
            {
                for (int j = (int)location.Y; j < 4 + (int)location.Y; j++)
                {
                    if (assumedField[i - (int)location.X, j - (int)location.Y] != 0)
                    {
                        if (i < net2d.GetLength(0) && j < net2d.GetLength(1) && i >= 0 && j >= 0)
                        {
                            net2d[i, j] = (assumedField[i - (int)location.X, j - (int)location.Y] + net[i, j]);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            foreach (int value in net2d)
            {
                if (value == 3) return false;
            }
            return true;
        }
        /// <summary>
        /// Copies only the shape's 2 cells into the field at blockLocation and leaves other cells
        /// as they are. It has no bounds check, so the position must have passed assume first.
        /// </summary>
        private void Insert(Block block)
        {
            int bLocX = (int)blockLocation.X;
            int bLocY = (int)blockLocation.Y;
            for (int i = bLocX; i < 4 + bLocX; i++)
            {
                for (int j = bLocY; j < 4 + bLocY; j++)
                {
                    if (block.field[i - bLocX, j - bLocY] == 2)
                    {
                        field[i, j] = block.field[i - bLocX, j - bLocY];
                    }
                }
            }
        }
    }
}

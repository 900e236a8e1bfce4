using System;

namespace Harbor
{
    /// <summary>
    /// One falling piece: a 4x4 grid indexed [column, row] like TetrisGame.field, its cells
    /// valued 2, with the shape in the grid's top rows.
    /// </summary>
    public class Block
    {
        private static Random random = new Random();
        /// <summary>
        /// The seven four-cell pieces, each written row by row from the top.
        /// </summary>
        private static string[][] shapes =
        {
            new string[] { "####" },
            new string[] { "##", "##" },
            new string[] { "###", ".#" },
            new string[] { ".##", "##" },
            new string[] { "##", ".##" },
            new string[] { "###", "..#" },
            new string[] { "###", "#" },
        };
        public int[,] field;
        public int[,] original = new int[4, 4];
        public int rotationAmount = 0;
        /// <summary>
        /// The four quarter turns of original; rotations[0] is original itself.
        /// </summary>
        public int[][,] rotations = new int[4][,];

        public Block()
        {
            string[] shape = shapes[random.Next(shapes.Length)];
            for (int r = 0; r < shape.Length; r++)
                for (int c = 0; c < shape[r].Length; c++)
                    if (shape[r][c] == '#')
                        original[c, r] = 2;
            rotations[0] = original;
            for (int i = 1; i < 4; i++)
                rotations[i] = Turn(rotations[i - 1]);
            field = original;
        }
        /// <summary>
        /// Moves on to the next quarter turn, wrapping after the fourth.
        /// </summary>
        public void Rotate()
        {
            rotationAmount = (rotationAmount + 1) % 4;
            field = rotations[rotationAmount];
        }
        /// <summary>
        /// Turns the grid a quarter clockwise and shifts the shape back into the top left corner.
        /// </summary>
        private static int[,] Turn(int[,] grid)
        {
            int[,] turned = new int[4, 4];
            int left = 3;
            int top = 3;
            for (int c = 0; c < 4; c++)
                for (int r = 0; r < 4; r++)
                    if (grid[c, r] != 0)
                    {
                        left = Math.Min(left, 3 - r);
                        top = Math.Min(top, c);
                    }
            for (int c = 0; c < 4; c++)
                for (int r = 0; r < 4; r++)
                    if (grid[c, r] != 0)
                        turned[3 - r - left, c - top] = grid[c, r];
            return turned;
        }
    }
}

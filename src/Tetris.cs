/*
 * Runs the game loop. LoadContent builds the sprite batch and screen manager, hands them to
 * Services.Initialize along with the graphics, content and window, and makes a one-pixel white
 * texture. Each Update advances Services, then tetrisGame, then writes the score into the title.
 * Draw stretches that pixel into a slate board and one square per nonzero cell.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Harbor.Parts;

namespace Harbor
{
    /// <summary>
    /// The game window: sets up Services, runs one TetrisGame and draws its board as sprites. The
    /// score and game over are shown in the window's title, as the game has no font.
    /// </summary>
    public class Tetris : Game
    {
        /// <summary>
        /// Pixel size of one board cell; each filled cell is drawn one pixel smaller, so the board
        /// color shows as a line between neighbors.
        /// </summary>
        public const int CellSize = 24;
        public GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;
        public ScreenManager screenManager;
        public Texture2D pixel;
        public TetrisGame tetrisGame = new TetrisGame();

        public Tetris()
        {
            graphics = new GraphicsDeviceManager(this);
        }
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            screenManager = new ScreenManager();
            Harbor.Services.Initialize(spriteBatch, graphics, Content, Window, screenManager);
            // A 1x1 white texture that Draw tints and stretches, so any solid rectangle needs no
            // loaded content.
            pixel = new Texture2D(GraphicsDevice, 1, 1);
            pixel.SetData(new Color[] { Color.White });
        }
        protected override void Update(GameTime gameTime)
        {
            // Services.Update refreshes the input state, so it runs before tetrisGame.Update in
            // the same frame.
            Harbor.Services.Update(gameTime);
            tetrisGame.Update(gameTime);
            Window.Title = (tetrisGame.isGameOver ? "Tetris - game over - " : "Tetris - ") + tetrisGame.bodovi;
            base.Update(gameTime);
        }
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // The board background, Columns by Rows cells in size, drawn first so the cells cover
            // it.
            new Sprite(pixel, Vector2.Zero, new Vector2(TetrisGame.Columns, TetrisGame.Rows) * CellSize, Vector2.Zero, Color.DarkSlateGray).Draw(gameTime);
            for (int c = 0; c < TetrisGame.Columns; c++)
                for (int r = 0; r < TetrisGame.Rows; r++)
                    if (tetrisGame.field[c, r] != 0)
                    {
                        // A value of 2 marks the falling piece, as Block writes it; settled cells,
                        // such as the 1s the tests place, are steel blue.
                        Color color = tetrisGame.field[c, r] == 2 ? Color.Orange : Color.SteelBlue;
                        new Sprite(pixel, new Vector2(c, r) * CellSize, new Vector2(CellSize - 1), Vector2.Zero, color).Draw(gameTime);
                    }
            base.Draw(gameTime);
        }
    }
}

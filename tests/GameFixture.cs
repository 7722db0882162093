using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Platform.Tests
{
    /// <summary>
    /// MonoGame runs one game at a time: every test that needs a game shares this one, started
    /// with its first frame (Initialize and LoadContent), in one collection so none run side by side.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public Game1 Game { get; } = new Game1();

        public GameFixture()
        {
            Game.RunOneFrame();
        }

        internal Actorlist Actors
        {
            get { return (Actorlist)typeof(Game1).GetField("actors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game); }
        }

        internal Texture2D[] Textures(int width, int height)
        {
            return new[] { new Texture2D(Game.GraphicsDevice, width, height) };
        }

        /// <summary>A player with 32x48 sprite sets, facing right, in the air at (0, 0).</summary>
        internal Player NewPlayer()
        {
            Player player = new Player(Game, null, null);
            player.rightTextArr = Textures(32, 48);
            player.leftTextArr = Textures(32, 48);
            player.texture = player.rightTextArr;
            return player;
        }

        internal Enemy NewEnemy(Player player)
        {
            Enemy enemy = new Enemy(Game, null, null, player);
            enemy.texture = Textures(32, 48);
            return enemy;
        }

        internal Bullet NewBullet(Player player)
        {
            return new Bullet(Game, Textures(8, 8), null, Vector2.Zero, player);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}

using System;
using System.Reflection;
using Microsoft.Xna.Framework;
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

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}

using System.Linq;
using Xunit;

namespace Platform.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture fixture;

        public StartTests(GameFixture f) { fixture = f; }

        [Fact]
        public void PlayerAndEveryEnemyLandOnTheGround()
        {
            Actorlist actors = fixture.Actors;
            Assert.IsType<Player>(actors[0]);
            Assert.Equal(5, actors.OfType<Enemy>().Count());
            // After the first frame each enemy is still in the air, at the x it was placed at.
            Assert.All(actors.OfType<Enemy>(), e => Assert.NotEqual(0f, e.position.X));

            // An enemy's touch may send the player back to the top, so each landing counts on its own.
            bool[] landed = new bool[actors.Count];
            for (int frame = 0; frame < 600 && !landed.All(l => l); frame++)
            {
                fixture.Game.RunOneFrame();
                for (int i = 0; i < landed.Length; i++)
                {
                    float feet = actors[i].position.Y + actors[i].texture[0].Height;
                    if (actors[i].state == states.ON_GROUND && feet >= 399 && feet < 400) landed[i] = true;
                }
            }
            Assert.All(landed, Assert.True);
        }
    }
}

/*
 * Checks the game's rules by building actors from the shared fixture, setting their position,
 * state, velocity or hit centre (spherepos) by hand, then calling update or Actorlist.collision
 * and asserting on what changed. Each test makes its own actors and its own Actorlist, so the
 * running game's list is never touched; the tests share only the Game1 instance, whose ScreenW,
 * ScreenH and GraphicsDevice they read. StandOnTheGround and AssertSentToTheTop set up, and check
 * for, the two positions most tests compare against: resting on the ground, and reset to the top
 * of the screen.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Platform.Tests
{
    /// <summary>
    /// The rules of bullets and smoke, enemies, the ground map and the edges, and the player's
    /// facing, through the game's own classes joined as Game1 joins them.
    /// </summary>
    [Collection("Game")]
    public class RuleTests
    {
        readonly GameFixture fixture;
        readonly Game1 game;

        /// <summary>
        /// xUnit passes in the one GameFixture shared by the "Game" collection, so every test here
        /// uses the same already-started game.
        /// </summary>
        public RuleTests(GameFixture f)
        {
            fixture = f;
            game = f.Game;
        }

        /// <summary>Stands an actor on the ground band at x, moving, with its hitbox centred.</summary>
        static void StandOnTheGround(Actor actor, float x)
        {
            actor.state = states.ON_GROUND;
            // A y of 351 puts the feet of a 48-high sprite at 399, the same ground line that the
            // climbing test and StartTests check.
            actor.position = new Vector2(x, 351);
            actor.velocity = new Vector2(1, 0);
            // This is the centre of a 32x48 sprite, so an actor at (400, 351) gets its hit centre
            // at (416, 375).
            actor.spherepos = actor.position + new Vector2(16, 24);
        }

        /// <summary>
        /// This is the reset state the tests expect: top row, x anywhere on screen, falling, and
        /// not moving.
        /// </summary>
        void AssertSentToTheTop(Actor actor)
        {
            Assert.Equal(0f, actor.position.Y);
            Assert.InRange(actor.position.X, 0, game.ScreenW);
            Assert.Equal(states.IN_AIR, actor.state);
            Assert.Equal(Vector2.Zero, actor.velocity);
        }

        [Fact]
        public void FlyingBulletThatTouchesAnEnemyTurnsToSmokeAndIsRemoved()
        {
            Player player = fixture.NewPlayer();
            Enemy enemy = fixture.NewEnemy(player);
            enemy.position = new Vector2(300, 200);
            enemy.spherepos = new Vector2(316, 224);
            Bullet bullet = fixture.NewBullet(player);
            bullet.position = new Vector2(312, 220);
            bullet.spherepos = enemy.spherepos;
            Bullet farBullet = fixture.NewBullet(player);
            farBullet.spherepos = enemy.spherepos + new Vector2(100, 0);
            // farBullet sits 100 to the right of the enemy's centre, well outside any contact, so
            // it shows that only a bullet actually touching the enemy is hit.
            Actorlist actors = new Actorlist(game) { enemy, bullet, farBullet };

            actors.collision(0);
            Assert.Equal(states.HIT, bullet.state);
            Assert.Equal(states.IN_AIR, farBullet.state);

            // A single update turns a HIT bullet into smoke.
            bullet.update();
            Assert.Equal(states.SMOKE, bullet.state);
            // Smoke still touching the enemy is no longer a flying bullet, so it is no new hit.
            actors.collision(0);
            Assert.Equal(states.SMOKE, bullet.state);

            // This pins the smoke's lifetime: it is still smoke after its 201st update since the
            // hit and is deleted on the 202nd.
            for (int frame = 0; frame < 200; frame++) bullet.update();
            Assert.Equal(states.SMOKE, bullet.state);
            bullet.update();
            Assert.Equal(states.DELETE, bullet.state);

            // Collision also drops DELETE actors from the list and keeps the others in their
            // order.
            actors.collision(0);
            Assert.Equal(new Actor[] { enemy, farBullet }, actors);
        }

        [Fact]
        public void BulletPastAnEdgeOrBelowTheScreenIsDeletedButFliesThroughTheGround()
        {
            Player player = fixture.NewPlayer();
            // Each bullet is placed and then updated once, so the edge check runs on a fresh 8x8
            // bullet.
            Bullet At(float x, float y)
            {
                Bullet bullet = fixture.NewBullet(player);
                bullet.position = new Vector2(x, y);
                bullet.update();
                return bullet;
            }

            // With an 8-wide bullet at ScreenW - 4, half of it lies past the right edge.
            Assert.Equal(states.DELETE, At(game.ScreenW - 4, 100).state);
            Assert.Equal(states.DELETE, At(-4, 100).state);
            Assert.Equal(states.DELETE, At(300, game.ScreenH + 1).state);
            // A y of 440 is below the 399 ground line, yet the bullet stays in the air.
            Assert.Equal(states.IN_AIR, At(300, 440).state);
        }

        [Fact]
        public void EnemyOnTheGroundIsPulledTowardThePlayerHarderFromFarther()
        {
            Player player = fixture.NewPlayer();
            Enemy enemy = fixture.NewEnemy(player);
            float PushWithPlayerAt(float x)
            {
                // The enemy is stood back on the ground at 400 each time, so one reading does not
                // carry into the next. The player ends up 300 right, 100 right, and 300 left of
                // it.
                player.position.X = x;
                StandOnTheGround(enemy, 400);
                enemy.update();
                return enemy.acc.X;
            }

            float far = PushWithPlayerAt(700), near = PushWithPlayerAt(500), left = PushWithPlayerAt(100);
            Assert.True(far > near && near > 0, $"far {far}, near {near}");
            Assert.True(left < 0, $"left {left}");
        }

        [Fact]
        public void EnemyRespawnsAtTheTopOnItsSixthHit()
        {
            Player player = fixture.NewPlayer();
            Enemy enemy = fixture.NewEnemy(player);
            StandOnTheGround(enemy, 400);

            for (int hit = 1; hit <= 6; hit++)
            {
                Bullet bullet = fixture.NewBullet(player);
                bullet.spherepos = enemy.spherepos;
                // A new two-actor list each time keeps earlier HIT bullets out of the collision.
                new Actorlist(game) { enemy, bullet }.collision(0);
                Assert.Equal(states.HIT, bullet.state);
                // For hits 1 to 5 the enemy stays exactly where it was placed.
                if (hit < 6) Assert.Equal(new Vector2(400, 351), enemy.position);
            }
            AssertSentToTheTop(enemy);
        }

        [Fact]
        public void EnemyTouchingThePlayerSendsHimToTheTop()
        {
            Player player = fixture.NewPlayer();
            Enemy enemy = fixture.NewEnemy(player);
            StandOnTheGround(player, 300);
            Actorlist actors = new Actorlist(game) { player, enemy };

            // Both hit radii are 24 (half of 48), so they touch only when the centres are under 48 apart.
            enemy.spherepos = player.spherepos + new Vector2(50, 0);
            actors.collision(0);
            Assert.Equal(new Vector2(300, 351), player.position);

            // At 40 apart the centres are under 48 apart, so the two touch.
            enemy.spherepos = player.spherepos + new Vector2(40, 0);
            actors.collision(0);
            AssertSentToTheTop(player);
        }

        [Fact]
        public void GroundMapTakesOnlyPositivePackedPixelsAsEmpty()
        {
            // Sky has alpha 64, which leaves the top bit of the packed ABGR value clear, so it is
            // positive as an int. Ground's full alpha sets that bit, and Transparent packs to 0,
            // so neither counts as empty.
            Color sky = new Color(255, 255, 255, 64), ground = new Color(120, 80, 40);
            Color[] pixels = Enumerable.Repeat(sky, 800 * 600).ToArray();
            // Pixels are row-major: x + y * 800.
            pixels[10 + 10 * 800] = ground;
            pixels[0 + 20 * 800] = Color.Transparent;
            pixels[799 + 599 * 800] = ground;
            Texture2D texture = new Texture2D(game.GraphicsDevice, 800, 600);
            texture.SetData(pixels);
            CollideBackground map = new CollideBackground(game, texture, null);

            Assert.True(map.intersctionTest(new Vector2(10, 10)));
            Assert.False(map.intersctionTest(new Vector2(11, 10)));
            Assert.True(map.intersctionTest(new Vector2(0, 20)));
            // A NaN coordinate reads as empty, while points off the map, such as (-50, 20) and
            // (900, 700), read as solid.
            Assert.False(map.intersctionTest(new Vector2(float.NaN, 20)));
            Assert.True(map.intersctionTest(new Vector2(-50, 20)));
            Assert.True(map.intersctionTest(new Vector2(900, 700)));
        }

        [Fact]
        public void ActorClimbsOntoTheGroundAndIsHeldInsideTheEdges()
        {
            Player player = fixture.NewPlayer();
            // Feet at 428 are inside the ground, and one update lifts them to just above 400.
            player.position = new Vector2(300, 380);
            player.update();
            Assert.Equal(states.ON_GROUND, player.state);
            Assert.InRange(player.position.Y + 48, 399, 399.99f);

            player.position = new Vector2(game.ScreenW - 10, 100);
            player.velocity = new Vector2(3, 0);
            player.update();
            // The right edge holds the sprite's 32-pixel width inside the screen and stops it.
            Assert.Equal(game.ScreenW - 32, player.position.X);
            Assert.Equal(0f, player.velocity.X);

            player.position = new Vector2(-10, 100);
            player.velocity = new Vector2(-3, 0);
            player.update();
            Assert.Equal(0f, player.position.X);
            Assert.Equal(0f, player.velocity.X);

            Enemy enemy = fixture.NewEnemy(player);
            enemy.position = new Vector2(game.ScreenW - 10, 100);
            enemy.update();
            Assert.Equal(game.ScreenW - 32, enemy.position.X);
        }

        [Fact]
        public void TurningSwapsSpritesOnlyOnAChangeAndTheShotFollowsTheFacing()
        {
            Player player = fixture.NewPlayer();
            Texture2D[] other = fixture.Textures(32, 48);
            player.texture = other;
            // Turning toward the side already faced leaves the texture alone. Only an actual
            // change of facing swaps in the other sprite set.
            player.turnRight();
            Assert.Same(other, player.texture);
            player.turnLeft();
            Assert.Same(player.leftTextArr, player.texture);
            Assert.False(player.goingRight);
            player.texture = other;
            player.turnLeft();
            Assert.Same(other, player.texture);
            player.turnRight();
            Assert.Same(player.rightTextArr, player.texture);

            player.position = new Vector2(300, 100);
            player.update();
            // The shot comes from position + (15, 20) when facing right and + (7, 20) when facing
            // left: 300 + 15 = 315 and 100 + 20 = 120.
            Assert.Equal(new Vector2(315, 120), player.shot);
            player.turnLeft();
            player.position = new Vector2(300, 100);
            player.update();
            Assert.Equal(new Vector2(307, 120), player.shot);
        }
    }
}

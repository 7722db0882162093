/*
 * An enemy that, while on the ground, accelerates toward the player in proportion to the
 * horizontal distance, using its own random gain. Airborne bullets that overlap it become HIT and
 * cost it a life, and running out of lives respawns it at the top of the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platform
{
    class Enemy : Actor
    {
        Player player;
        float speed;
        int life;
        int fullLife;

        public Enemy(Game1 g, Texture2D[] tex, SpriteBatch spr, Player p)
            : base(g, tex, spr)
        {
            player = p;
            // Gain is in [0, 0.001). For example, 400 px from the player at 0.0005 gives acc.X =
            // 0.2 per frame.
            speed = (float)(0.001*game.gameRandom.NextDouble());
            fullLife = 5;
            life = fullLife;

        }
        protected override void calculatePos()
        {

            switch (state)
            {
                case(states.ON_GROUND):
                    acc.X = (player.position.X - position.X) *speed;
                    break;

            }
        }
        public override void checkCollision(Actor a)
        {
            if (a.GetType().Equals(typeof(Bullet)))
            {
                // The circles overlap when the squared centre distance is under the squared radius
                // sum. Only IN_AIR bullets count, so smoke cannot hit twice.
                if ((this.spherepos - a.spherepos).LengthSquared() < (float)Math.Pow(this.sphererad + a.sphererad, 2) && a.state == states.IN_AIR )
                {
                    a.state = states.HIT;
                    
                    // Post-decrement: with fullLife 5, the respawn happens on the sixth hit.
                    if(life--==0)
                    {
                        this.position.X =(float)(game.gameRandom.NextDouble()*game.ScreenW);
                        this.position.Y = 0;
                        this.state = states.IN_AIR;
                        this.velocity = Vector2.Zero;
                        life = fullLife;

                    }
                }
            }
        }

        protected override void outofBoundsFunc(int i)
        {
            if (i == 1)
            { //ground controll
                this.state = states.ON_GROUND;
                // Raises the enemy a pixel at a time until its bottom-left corner leaves solid
                // ground, so it rests on the surface.
                while (this.game.back.intersctionTest(this.position + new Vector2(0, this.textureArr[0].Height))) { this.position.Y--; }
                return;
            }
            if (i == 2)
            { //outterbook controll
                this.velocity.X = 0;
                this.position.X = game.ScreenW - this.texture[0].Width;
                return;
            }
            if (i == 5)
            {
                this.state = states.IN_AIR;
            }
        }
    }
}

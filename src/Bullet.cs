/*
 * A projectile fired from the player's shot point. It flies under gravity while IN_AIR. Once an
 * enemy marks it HIT, calculatePos turns it into drifting smoke that fades out before it is set to
 * DELETE. Leaving the screen also sets DELETE.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platform
{
    class Bullet : Actor
    {
        private Microsoft.Xna.Framework.Graphics.Texture2D[] smokeTexture;
        int timer;
        float alphaperframe;
        Vector4 tint;
        double init;
        public Bullet(Game1 g, Microsoft.Xna.Framework.Graphics.Texture2D[] tex, SpriteBatch spr, Vector2 vel, Player p )
            : base(g, tex, spr)
        {
            velocity = vel;
            friction =1;
            position = p.shot;
            state = states.IN_AIR;
            timer = 200;
            smokeTexture = game.smokeText;
            // Fade per frame, 1/200 = 0.005, so alpha falls from 1 to about 0 over the smoke
            // timer.
            alphaperframe = 1.0f / (timer);
            tint = Vector4.One;
        }

        protected override void calculatePos()
        {
            switch (this.state)
            {
                case (states.HIT):
                    // A random phase per bullet gives each puff its own sideways sway. Horizontal
                    // speed is sin(time + init), within -1..1, and vertical drift is upward,
                    // between 0 and -0.3.
                    init = game.gameRandom.NextDouble();
                    this.velocity = new Vector2((float)Math.Sin(game.time+init), (float)(-0.3 * game.gameRandom.NextDouble())); //smoke moves
                    this.state = states.SMOKE;
                    break;
                case (states.SMOKE):
                    // Post-decrement: with timer 200, deletion comes on the 201st smoke frame.
                    if (timer-- == 0) this.state = states.DELETE;
                    tint.W -= alphaperframe;
                    this.velocity.X = (float)Math.Sin(game.time + init); //smoke moves
                    this.tintColor = new Color(tint);
                    break;
            }
        }

        /// <summary>
        /// Bullets test nothing themselves; enemies test against them.
        /// </summary>
        public override void checkCollision(Actor a)
        {
           
        }

        /// <summary>
        /// Codes 1 and 5 are ignored, so ground never stops a bullet.
        /// </summary>
        protected override void outofBoundsFunc(int i)
        {
            switch (i)
            {
                    case (1):
                    break;
                    case (2):
                    this.state = states.DELETE;
                    break;
                    case (3):
                    this.state = states.DELETE;
                    break;
                    case (4):
                    this.state = states.DELETE;
                    break;
            }

        }

    }
}

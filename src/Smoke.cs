/*
 * A standalone fading particle. It stays ON_GROUND with zero velocity and acceleration, so it
 * never moves, and it loses 1/l alpha per frame until it is marked DELETE.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platform
{
    class smoke : Actor
    {
        int life;
        float alphaperframe;
        Vector4 tint;

        public smoke(Game1 g, Microsoft.Xna.Framework.Graphics.Texture2D[] tex, SpriteBatch spr, int l, Vector2 pos)
            : base(g, tex, spr)
        {
            life = l;
            velocity = Vector2.Zero;
            acc = Vector2.Zero;
            tint = Vector4.One;
            this.tintColor = new Color(tint);
            alphaperframe = 1.0f / (life);
            position = pos;
            state = states.ON_GROUND;
        }

        protected override void calculatePos()
        {
            this.state = states.ON_GROUND;
            // Post-decrement: with l = 3, DELETE is set on the fifth call, when life has reached
            // -1.
            if (life-- < 0) this.state = states.DELETE;
            tint.W -= alphaperframe; 
            this.tintColor = new Color(tint);
        }

        public override void checkCollision(Actor a)
        {
        }

        protected override void outofBoundsFunc(int i)
        {
            
        }
    }
}

/*
 * Base class for every moving sprite, combining simple per-frame physics, sprite drawing and a
 * circular hitbox. Each update first lets the subclass set forces or state in calculatePos, then
 * integrates velocity and position according to state. It then tests the actor against the screen
 * edges and the background's solid pixels, reporting the result to the subclass through
 * outofBoundsFunc. draw picks a sprite frame by state, and spherepos and sphererad are what
 * subclasses compare in their actor-to-actor checkCollision.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace Platform
{
    /// <summary>
    /// update and draw act only on ON_GROUND, IN_AIR and SMOKE; the actor list removes DELETE
    /// actors, and Bullet turns HIT into SMOKE.
    /// </summary>
    enum states { IN_AIR = 0, ON_GROUND = 1, DELETE = 2, HIT = 3, HIT_BY_ENEMY = 4, HIT_BY_BULLET = 5, SMOKE=6 };

    abstract class Actor
    {


        public Vector2 position;
        public Vector2 velocity;
        /// <summary>
        /// Reset to gravity after each airborne step, so any extra force set in the air lasts a
        /// single frame.
        /// </summary>
        public Vector2 acc;
        public float friction;
        public states state;
        /// <summary>
        /// The sprite centre, recomputed at the end of every checkCollision from position and the
        /// current frame size.
        /// </summary>
        public Vector2 spherepos; //hitbox
        public float sphererad;


        protected Color tintColor;
        protected Microsoft.Xna.Framework.Graphics.Texture2D[] smokeTextArr;
        protected Microsoft.Xna.Framework.Graphics.Texture2D[] textureArr;
        public Microsoft.Xna.Framework.Graphics.Texture2D[] texture
        {
            get { return textureArr; }
            set
            {
                textureArr = value;
                if (textureArr != null)
                {
                    // Stores the hit radius, half the larger sprite side; hit tests compare the
                    // squared sum of two radii against squared distance.
                    sphererad = Math.Max(textureArr[0].Height, textureArr[0].Width);
                    sphererad *= 0.5f;
                }
            }
        }

        public SpriteBatch sprite;

        protected Game1 game;

        /// <summary>
        /// Fractional frame index, truncated to choose the texture to draw.
        /// </summary>
        private float anim = 0;

        /// <summary>
        /// tex may be null; the texture setter then skips the radius, leaving sphererad at zero
        /// until a texture array is assigned.
        /// </summary>
        public Actor(Game1 g, Microsoft.Xna.Framework.Graphics.Texture2D[] tex, SpriteBatch spr)
        {
            game = g;
            texture = tex;
            smokeTextArr = game.smokeText;
            sprite = spr;
            this.position = Vector2.Zero;
            this.velocity = Vector2.Zero;
            this.spherepos = Vector2.Zero;
            this.acc = game.gravity;
            this.state = states.IN_AIR;
            this.friction = 0.95f;
            this.tintColor = Color.White;
        }


        /// <summary>
        /// The order matters: forces are set first, then motion is applied, then bounds and ground
        /// are checked so the subclass can correct the new position before the next frame.
        /// </summary>
        public virtual void update()
        {
            this.calculatePos(); //calculatePos decides the force applied to the actor by itself
            switch (this.state)
            {
                case (states.ON_GROUND):
                    this.velocity.X += acc.X;
                    // Vertical speed is dropped on the ground so gravity does not build up. Only
                    // acc.X is applied, and friction decays the horizontal speed, e.g. 2 becomes
                    // 1.9 at friction 0.95.
                    velocity.Y = 0;
                    this.position += this.velocity;
                    this.velocity.X *= friction;
                    break;
                case (states.IN_AIR):
                    this.velocity += acc;
                    this.position += this.velocity;
                    // Restoring gravity after it is used means a jump impulse added to acc.Y acts
                    // for exactly one airborne step.
                    this.acc = game.gravity;
                    break;
                case (states.SMOKE):
                    // No acceleration here; the velocity comes only from the subclass.
                    this.position += this.velocity;

                    break;

            }
            this.checkCollision();
        }

        public void draw(GameTime gameTime)
        {
            switch(this.state)
            {
                case (states.ON_GROUND):
                    this.sprite.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    // Walking speed drives the animation: at |vx| = 3 and a 1/60 s step, anim
                    // grows by 0.5, and the modulo wraps it over the frame count.
                    anim += (float)(10d * Math.Abs(this.velocity.X)*gameTime.ElapsedGameTime.TotalSeconds);
                    anim %= this.texture.Length;
                    sprite.Draw(textureArr[(int)anim], this.position, tintColor);
                    this.sprite.End();
                    break;
                case (states.IN_AIR):
                    this.sprite.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    // In the air the frame is frozen at the last walking frame.
                    sprite.Draw(textureArr[(int)anim], this.position, tintColor);
                    this.sprite.End();
                    break;
                case (states.SMOKE):
                    this.sprite.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    sprite.Draw(smokeTextArr[0], this.position, tintColor);
                    this.sprite.End();
                    break;
            }
        }

        /// <summary>
        /// Codes passed on: 2 past the right edge, 3 past the left, 4 below the screen, 1 foot on
        /// solid ground, 5 no ground. One edge code at most, then always 1 or 5.
        /// </summary>
        protected void checkCollision()
        {
            if (this.position.X + this.texture[0].Width > game.ScreenW)
            {
                this.outofBoundsFunc(2);
            }
            else if (this.position.X < 0)
            {
                this.outofBoundsFunc(3);
            }
            else if (this.position.Y > game.ScreenH)
            {
                this.outofBoundsFunc(4);
            }


            // Probes the background at the sprite's bottom-left corner.
            if (this.game.back.intersctionTest(this.position + new Vector2(0,this.textureArr[0].Height)))
            {
                this.outofBoundsFunc(1);
            }
            else this.outofBoundsFunc(5);

            // Recomputed after outofBoundsFunc may have moved the actor, so hit tests use the
            // corrected position.
            this.spherepos.X = this.position.X + this.textureArr[(int)anim].Width*0.5f;
            this.spherepos.Y = this.position.Y + this.textureArr[(int)anim].Height*0.5f;
        }

        public abstract void checkCollision(Actor a);
        protected abstract void calculatePos();
        protected abstract void outofBoundsFunc(int i);

    }
}

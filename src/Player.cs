/*
 * The player-controlled actor. Game1 input sets its acceleration and facing, and calculatePos only
 * moves the shot point where Bullets spawn. The base update applies the physics. Touching an enemy
 * respawns the player at a random x at the top. Facing swaps between the left and right frame
 * sets.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Platform
{
    class Player : Actor
    {
        /// <summary>
        /// Frame sets swapped in by turnLeft and turnRight.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Texture2D[] rightTextArr;
        public Microsoft.Xna.Framework.Graphics.Texture2D[] leftTextArr;
        public Vector2 shot;
        private Boolean right;
        
        public Boolean goingRight
        {
            get { return right; }
        }

        public Player(Game1 g, Microsoft.Xna.Framework.Graphics.Texture2D[] tex, Microsoft.Xna.Framework.Graphics.SpriteBatch spr)
            : base(g, tex, spr)
        {
            right = true;
            // Starts at the zero position and is refreshed every update.
            shot = this.position;
        }

        protected override void calculatePos()
        {
            // The muzzle point is an offset from the sprite's top-left corner that depends on
            // facing, so bullets leave from the side the player faces.
            if(right)
            {
                shot.X = this.position.X + 15;
                shot.Y = this.position.Y + 20;
            }
            else
            {
                shot.X = this.position.X + this.textureArr[0].Width-25;
                shot.Y = this.position.Y + 20;
            }
        }
        public override void checkCollision(Actor a)
        {

            if (a.GetType().Equals(typeof(Enemy)))
            {
                // Circle overlap, as squared centre distance against squared radius sum.
                if ((this.spherepos - a.spherepos).LengthSquared() < (float)Math.Pow(this.sphererad + a.sphererad, 2))
                {
                    // Respawn at a random x in 0..ScreenW at the top, falling from rest.
                    this.position.X =(float)(game.gameRandom.NextDouble()*game.ScreenW);
                    this.position.Y = 0;
                    this.state = states.IN_AIR;
                    this.velocity = Vector2.Zero;
                    
                }
            }
        }

        protected override void outofBoundsFunc(int i)
        {
            if (i == 1)
            { //ground controll
                this.state = states.ON_GROUND;
                // Lifts the player until the bottom-left corner is out of solid ground.
                while (this.game.back.intersctionTest(this.position + new Vector2(0, this.textureArr[0].Height))) { this.position.Y--; }
                return;
            }
            if (i == 2)
            { //outterbook controll
                this.velocity.X = 0;
                this.position.X = game.ScreenW - this.texture[0].Width;
                return;
            }

            // Left edge: clamp to x = 0 and stop horizontal motion.
            if (i == 3)
            { //outterbook controll
                this.velocity.X = 0;
                this.position.X = 0;
                return;
            }
            if (i == 5)
            {
                this.state = states.IN_AIR;
            }
        }

        public void turnLeft()
        {
            if(right)
            {
                // Writes the field, not the texture property, so sphererad stays as it is; anim
                // keeps its value across the swap.
                textureArr = leftTextArr;
            }
            right = false;
        }


        public void turnRight()
        {
            if (!right)
            {
                textureArr = rightTextArr;
            }
            right = true;
        }
    }
}

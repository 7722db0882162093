/*
 * Builds a per-pixel solid/empty map from a background texture, draws that texture, and answers
 * point-in-solid queries for actors.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platform
{
    public class CollideBackground
    {
        private Texture2D texture;
        public bool[,] collisionlist;
        private SpriteBatch sprite;
        private Game1 game;

        public CollideBackground(Game1 g,Texture2D text, SpriteBatch s)
        {
            game = g;
            texture = text;
            sprite = s;

            collisionlist = new bool[texture.Width, texture.Height];

            int[] temporary = new int[texture.Width * texture.Height];
            // Each pixel's packed colour is read as a signed int, stored row by row (index i + j *
            // Width). Positive values count as empty, zero or negative as solid.
            texture.GetData(temporary);

            for (int i = 0; i < texture.Width; i++)
            {
                for (int j = 0; j < texture.Height; j++)
                {
                    if (temporary[i + j * texture.Width] > 0)
                    {
                        temporary[i + j * texture.Width] = int.MinValue;
                        collisionlist[i, j] = false;

                    }
                    else
                    {
                        collisionlist[i, j] = true;
                        temporary[i + j * texture.Width] = int.MaxValue;
                    }
                }
            }


        }

        public void draw()
        {
            sprite.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            sprite.Draw(texture, Vector2.Zero, Color.White);
            sprite.End();
        }

        public bool intersctionTest(Vector2 v)
        {
      
            // A NaN coordinate counts as not solid.
            if (Single.IsNaN(v.X) || Single.IsNaN(v.Y)) { return (false); }

            // Points outside the map test the nearest border pixel, e.g. (-5, 650) checks (0,
            // 599).
            return (collisionlist[(int)MathHelper.Clamp(v.X,0,799), (int)MathHelper.Clamp(v.Y,0,599)]);
        }
    }
}

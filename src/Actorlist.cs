using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Platform
{
    class Actorlist : List<Actor>
    {
        //inherit list to get easy access to other functions
        Actor current;
        Game1 game;
        public Actorlist(Game1 g)
        {
            game = g;
        }

        //checks the actor at index against the following actors, an actor in the DELETE state is removed
        public void collision(int index)
        {
            current = this[index];

            switch (current.state)
            {
                case (states.DELETE):
                    this.RemoveAt(index);
                    // The next actor has moved into this slot; it still gets its checks this frame.
                    if (index < this.Count) this.collision(index);
                    return;
            }

            for (int i = index + 1; i < this.Count; i++)
            {
                   
                current.checkCollision(this[i]);
            }
            // Recursion depth grows with the number of actors.
            if (index < this.Count-1)  this.collision(index + 1);
        }

    }
}

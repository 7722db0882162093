using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Platform
{
    /// <summary>
    /// Owns the actor list, the collision background, shared textures and input handling.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        // Contains vital drawing utilities variables and constructors
        GraphicsDeviceManager graphics;
        ContentManager content;
        // List to handle all characters and regulat game mechanics
        Actorlist actors;
        //Only the player character is known by the game class at the moment
        Player player;

        public Color background; 

        public int ScreenH;
        public int ScreenW;

        private Single playerspeed = 0.3f;

        //drawing utilities
        private SpriteBatch bulletSprite;
        private Microsoft.Xna.Framework.Graphics.Texture2D[] bulletText;
        private SpriteBatch evilSprite;
        private Microsoft.Xna.Framework.Graphics.Texture2D[] evilText;
        public SpriteBatch smokeSprite;
        public Microsoft.Xna.Framework.Graphics.Texture2D[] smokeText;
        public Microsoft.Xna.Framework.Vector2 gravity = new Vector2(0f,0.098f);
        public float time;

        public System.Random gameRandom;

        public CollideBackground back;


        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);
            actors = new Actorlist(this);
            // Textures and sprite batch come later in LoadContent; the Actor constructor
            // already reads smokeText, which is still null here.
            player = new Player(this, null,null);
            actors.Add(player);
            gameRandom = new Random();
            background = Color.FloralWhite;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content. Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            Random r = new Random();

            for (int i = 0; i < 5; i++)
            {

                actors.Add(new Enemy(this, null, null, player));
                // Places the enemy just added (the player is at index 0).
                actors[i + 1].position = new Vector2(1000 * (float)r.NextDouble(), 0);
            }

            IsFixedTimeStep = true;
            base.Initialize();
        }

        /// <summary>
        /// LoadContent is called once, from Initialize, after the graphics device is created.
        /// LoadContent can be used to load any ContentManager content. It is safe to talk to
        /// the graphics card here.
        /// </summary>
        protected override void LoadContent()
        {
            //player is drawn using diferent sprites depedning on in what movesets he is in
            Microsoft.Xna.Framework.Graphics.Texture2D[] playerText = new Microsoft.Xna.Framework.Graphics.Texture2D[2];

            playerText[0] = content.Load<Texture2D>("texture/gubbe");
            playerText[1] = content.Load<Texture2D>("texture/gubbe2");

            player.sprite = new SpriteBatch(graphics.GraphicsDevice);
            player.texture = playerText;

            player.rightTextArr = playerText; //the textures are used directly - no manager is made
            
            player.leftTextArr = new Texture2D[2];
            player.leftTextArr[0] = content.Load<Texture2D>("texture/gubber");
            player.leftTextArr[1] = content.Load<Texture2D>("texture/gubbe2r");

            Texture2D backgroundText = content.Load<Texture2D>("texture/t");
            back = new CollideBackground(this, backgroundText, new SpriteBatch(graphics.GraphicsDevice));


            evilText = new Microsoft.Xna.Framework.Graphics.Texture2D[2];
            evilText[0] = content.Load<Texture2D>("texture/evil"); 
            evilText[1] = content.Load<Texture2D>("texture/evil2");

            evilSprite = new SpriteBatch(graphics.GraphicsDevice);

            // Enemies exist before textures load, so they get their textures and sprite batch
            // here.
            foreach(Actor a in this.actors)
            {
                if(a.GetType().Equals(typeof(Enemy)))
                {
                    a.texture = evilText;
                    a.sprite = evilSprite;
                } 
            }
            // Screen bounds are set here, so bounds checks use 0 until then.
            ScreenH = graphics.PreferredBackBufferHeight;
            ScreenW = graphics.PreferredBackBufferWidth;

            bulletText = new Microsoft.Xna.Framework.Graphics.Texture2D[1];

            bulletText[0] = content.Load<Texture2D>("texture/bullet");

            bulletSprite = new SpriteBatch(graphics.GraphicsDevice);
            smokeSprite = new SpriteBatch(graphics.GraphicsDevice);
            smokeText = new Microsoft.Xna.Framework.Graphics.Texture2D[1];
            smokeText[0] = content.Load<Texture2D>("texture/smoke");
        }

        /// <summary>
        /// UnloadContent is called when the game is exiting. There is no need to manually unload
        /// any GraphicsResources since the ContentManager will do that, but if there is any unmanaged
        /// resources created that wont be disposed of automatically they should be unloaded here.
        /// </summary>
        protected override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// This gets called every frame; Update is called before Draw. Its contents is used for game logic. 
        /// </summary>
        /// <param name="gameTime"></param>
        protected override void Update(GameTime gameTime)
        {
            // Running game time in seconds; the smoke's sway reads it as its sine phase.
            this.time = (float)gameTime.TotalGameTime.TotalSeconds;

            this.UpdateInput();
            //check collision between all actors in the list
            this.actors.collision(0);
            //updates next frame position
            foreach (Actor a in this.actors)
            {
                a.update();
            }
          
            base.Update(gameTime);
            
            // A full garbage collection every frame.
            GC.Collect();
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime"></param>
        protected override void Draw(GameTime gameTime)
        {
            //set background, draw the collision background, then go trough all actors and draw them
            graphics.GraphicsDevice.Clear(background);
            this.back.draw();
            foreach (Actor a in this.actors)
            {
                    a.draw(gameTime);
            }


            base.Draw(gameTime);
        }

        protected void UpdateInput()
        {
            GamePadState currentState = GamePad.GetState(PlayerIndex.One);
            if (currentState.IsConnected)
            {
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                    this.Exit();

                if (player.state == states.ON_GROUND)
                {
                    // On the ground the stick sets a steady push, and friction in Actor limits the
                    // top speed.
                    player.acc.X = playerspeed * currentState.ThumbSticks.Left.X;

                    if (currentState.ThumbSticks.Left.X < 0) player.turnLeft();
                    else if (currentState.ThumbSticks.Left.X > 0) player.turnRight();

                    if (currentState.Buttons.A == ButtonState.Pressed)
                    {
                        // Adds a one-frame upward impulse; Actor.update swaps acc back to gravity
                        // after that airborne step.
                        player.acc.Y -= 5;
                        player.state = states.IN_AIR;
                    }
                }
                else
                {
                    if (currentState.ThumbSticks.Left.X < 0) player.turnLeft();
                    else if (currentState.ThumbSticks.Left.X > 0) player.turnRight();

                    // In the air control is a tenth of the ground push.
                    player.acc.X = playerspeed * 0.1f * currentState.ThumbSticks.Left.X;
                }


                // Fires one bullet each frame the button is held, with no cooldown.
                if (currentState.Buttons.X == ButtonState.Pressed)
                {
                    Microsoft.Xna.Framework.Vector2 vel = Vector2.Zero;
                    if (player.goingRight) vel.X = 1;
                    else vel.X = -1;
                    vel.Y = -0.25f;
                    // Direction (±1, -0.25) scaled to 10 px/frame, slightly upward.
                    vel *= 10;
            
                    actors.Add(new Bullet(this, bulletText, bulletSprite, vel, player));

                    GamePad.SetVibration(PlayerIndex.One, 0f, 0.5f);
                }
                if (currentState.Buttons.X == ButtonState.Released)
                    GamePad.SetVibration(PlayerIndex.One, 0f, 0f);


            }
            else
            {
                if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                    this.Exit();

                KeyboardState ks = Keyboard.GetState();

                if (player.state == states.ON_GROUND)
                {

                    // Clears the push when no arrow key is held; otherwise the last push would
                    // carry on.
                    if (ks.IsKeyUp(Keys.Left) && ks.IsKeyUp(Keys.Right))
                    {
                        player.acc.X = 0;
                    }
                    if (ks.IsKeyDown(Keys.Left))
                    {
                        player.acc.X = -playerspeed;
                        player.turnLeft();
                    }
                    else if (ks.IsKeyDown(Keys.Right))
                    {
                        player.acc.X = playerspeed;
                        player.turnRight();
                    }
                    if (ks.IsKeyDown(Keys.Up))
                    {
                        player.acc.Y -= 5;
                        player.state = states.IN_AIR;
                    }


                }
                else
                {
                    if (ks.IsKeyUp(Keys.Left) && ks.IsKeyUp(Keys.Right))
                    {
                        player.acc.X = 0;
                    }

                    if (ks.IsKeyDown(Keys.Left))
                    {
                        player.acc.X = -playerspeed * 0.1f;
                        player.turnLeft();
                    }
                    else if (ks.IsKeyDown(Keys.Right))
                    {
                        player.acc.X = playerspeed * 0.1f;
                        player.turnRight();
                    }

                }

                // Like the pad, holding Space fires every frame.
                if (ks.IsKeyDown(Keys.Space))
                {
                    Microsoft.Xna.Framework.Vector2 vel = Vector2.Zero;
                    if (player.goingRight) vel.X = 1;
                    else vel.X = -1;
                    vel.Y = -0.25f;
                    vel *= 10;
                    actors.Add(new Bullet(this, bulletText, bulletSprite, vel, player));
                }
            }
        }


    }
}

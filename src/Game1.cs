/*
 * Runs a Microsoft.Xna.Framework game in which a planet at the screen centre is hit by objects
 * that fly in from the edges, while the player drags the sun around and flings objects with the
 * mouse. Update reads the mouse through ProcessMouse first, then drives a state machine of title,
 * instructions, gameplay and two game-over screens, each left only after a full press-and-release.
 * During gameplay it spawns objects aimed at the planet, updates and collides everything in the
 * shared objects and particles lists, and removes flagged items while keeping per-type counters in
 * step. It also adds people when the planet reproduces and ends the game on population, water or
 * mass. Draw renders each state, tinting the atmosphere from pollution and laying a
 * water-condition overlay on the planet.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace world2
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// Upper limits on how many objects of each kind may be alive at once; the spawners in
        /// Update compare against the matching counter before adding another.
        /// </summary>
        const int MAX_ASTEROIDS = 4;

        const int MAX_NATURE = 4;

        const int MAX_COMET = 2;

        const int MAX_JUNK = 4;

        const float SPEED_INCREASE = 2.0f;

        /// <summary>
        /// Half-width, in degrees, of the random offset from the sun's angle given to each new
        /// person; rand.Next(-50, 50) yields -50 through 49.
        /// </summary>
        const int ANGLE_VARIATION = 50;

        /// <summary>
        /// Divisor that turns the distance between cursor and held object at release into a
        /// velocity; a release 200 pixels right of the object gives (4, 0).
        /// </summary>
        const float DRAG_FACTOR = 50.0f;

        public const int offside = 100;

        /// <summary>
        /// Back-buffer size set in Initialize, also used as the bounds for spawn positions and for
        /// full-screen rectangles.
        /// </summary>
        public const int screenWidth = 1024;

        public const int screenHeight = 768;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        GraphicsDevice device;
        /// <summary>
        /// Current screen; both Update and Draw switch on it.
        /// </summary>
        State state;
        /// <summary>
        /// Latched when the left button is seen pressed on a menu or game-over screen; the screen
        /// changes only once the button has been released, so one click moves exactly one screen.
        /// </summary>
        bool changeState;

        Rectangle screenRectangle;

        Texture2D backgroundTexture;
        Texture2D planetTexture;
        Texture2D sunTexture;
        Texture2D sungodTexture;
        Texture2D earthgodTexture;
        Texture2D[] asteroidTextures;
        Texture2D[] natureTextures;
        Texture2D[] junkTextures;
        Texture2D[] person1Textures;
        Texture2D[] person2Textures;
        Texture2D cometTexture;
        Texture2D comettrailTexture;

        //decorative
        Texture2D personTexture;
        Texture2D explosionTexture;
        Texture2D atmo;
        Texture2D shade;
        /// <summary>
        /// Condition overlays drawn over the planet by condition, chosen by water_score bands.
        /// </summary>
        Texture2D p_dead;
        Texture2D p_dry;
        Texture2D p_wet;
        Texture2D p_flood;
        Texture2D titlescreenTexture;
        Texture2D instructionsTexture;
        Texture2D gameoverbackgroundTexture;
        Texture2D winText;
        Texture2D loseText;
        /// <summary>
        /// Separate generator used only by Death for per-person die-off rolls.
        /// </summary>
        Random depopulate;

        //songs
        Song titleSong;
        Song gameplaySong;
        Song gameoverSong;

        //sound effects
        SoundEffect small_explosionSFX;
        SoundEffect medium_explosionSFX;
        SoundEffect large_explosionSFX;
        SoundEffect man_screamSFX;
        SoundEffect woman_screamSFX;

        Planet planet;
        Sun sun;
      

        /// <summary>
        /// Cursor position captured at the moment an object was picked, used at release to decide
        /// whether to fling it.
        /// </summary>
        Vector2 held_position;
        /// <summary>
        /// Object currently grabbed by the mouse; objectHeld is kept true exactly while this refers
        /// to a grabbed object.
        /// </summary>
        SpaceObject held_object;
        bool objectHeld;
        /// <summary>
        /// Atmosphere tint; its RGB channels are overwritten each gameplay frame from the getAir*
        /// methods, and alpha stays 255.
        /// </summary>
        Color colorClean;
        Color colorDirt;

        /// <summary>
        /// True while the left button that started on the sun is still down; it blocks object
        /// picking so sun dragging and flinging never happen together.
        /// </summary>
        bool sundrag;

        MouseState mouse;
        /// <summary>
        /// Mouse state from the previous ProcessMouse call, compared with the current one to detect
        /// the frame the button goes down.
        /// </summary>
        MouseState mousePast;
        /// <summary>
        /// Mirrors whether the left button is currently down, updated at the end of every
        /// ProcessMouse call.
        /// </summary>
        bool mouseHeld;


        /// <summary>
        /// Gameplay objects that are updated, collided, picked and drawn; particles are only
        /// updated and drawn.
        /// </summary>
        List<SpaceObject> objects;
        List<SpaceObject> particles;


        Random rand;

        /// <summary>
        /// Live counts per type, incremented at spawn and decremented when an object of that type
        /// is removed, so the MAX_* caps hold.
        /// </summary>
        int asteroid_count;
        int nature_count;
        int comet_count;
        int junk_count;

        /// <summary>
        /// Constructor
        /// </summary>
        public Game1()
        {
            // The device manager must be created in the constructor so the graphics device exists
            // before Initialize and LoadContent run.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            graphics.PreferredBackBufferWidth = screenWidth;
            graphics.PreferredBackBufferHeight = screenHeight;
            graphics.IsFullScreen = false;
            // Applies the 1024x768 windowed size before anything is drawn.
            graphics.ApplyChanges();

            Window.Title = "World 2";            

            sundrag = false;

            IsMouseVisible = true;
            // Both states start equal so the first ProcessMouse call cannot see a fresh press left
            // over from startup.
            mousePast = mouse = Mouse.GetState();
                                   
            depopulate = new Random();
            rand = new Random();
            objects = new List<SpaceObject>();
            particles = new List<SpaceObject>();
            // The game always begins on the title screen; gameplay state is built later by
            // InitializeGame.
            state = State.TITLE_SCREEN;
            screenRectangle = new Rectangle(0, 0, screenWidth, screenHeight);
            base.Initialize();
        }
        /// <summary>
        /// Resets the world for a new round: empties both lists, zeroes the counters, creates a
        /// fresh planet at the centre, updates the sun against it, and places two starting people.
        /// It is called on the switch from instructions to gameplay.
        /// </summary>
        private void InitializeGame(GameTime gameTime)
        {
            killAll();
            // Counters are forced to zero after killAll so they start each round from a known
            // value whatever killAll left.
            asteroid_count = 0;
            nature_count = 0;
             comet_count = 0;
             junk_count = 0;
            
            planet = new Planet(planetTexture, sun);
            planet.position = new Vector2(512, 384);
            objects.Add(planet);

            // The sun is updated once before people are placed because each person's rotation is
            // offset by sun.angle.
            sun.Update(gameTime , objects);

            // Speeds whose magnitude is below this threshold are replaced so every person visibly
            // moves.
            float smallestRSpeed = 0.00001f;
        
            for (int i = 0; i < 2; i++)
            {
                Person p = new Person(person1Textures , planet);
                // NextDouble() - 0.5 lies in [-0.5, 0.5), so the speed lies in [-0.005, 0.005) and
                // its sign picks the direction.
                p.speed = ((float)rand.NextDouble() - 0.5f ) / 100;
                if (p.speed < smallestRSpeed && p.speed > -smallestRSpeed)
                {
                    p.speed = 0.001f;
                }
                // Degrees in -50..49 are converted to radians and added to the sun's angle,
                // placing people within about 50 degrees of it.
                p.SetRotation(rand.Next(-ANGLE_VARIATION, ANGLE_VARIATION) * (float)Math.PI / 180 + sun.angle);
                objects.Add(p);
                // The planet's population counter is kept in step with each Person added to
                // objects.
                planet.number_people++;
                p.Update(null , objects);
            }
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Loads all music, sound effects and textures once; the asset names must match the
            // content project.
            device = graphics.GraphicsDevice;
            gameplaySong = Content.Load<Song>("lostAndFound");
            titleSong = Content.Load<Song>("reEntry(introSong)");
            gameoverSong = Content.Load<Song>("nothingMore(endingSong)_Don'tloop");

            small_explosionSFX = Content.Load<SoundEffect>("explosion_small");
            medium_explosionSFX = Content.Load<SoundEffect>("explosion_medium");
            large_explosionSFX = Content.Load<SoundEffect>("explosion_large");
            man_screamSFX = Content.Load<SoundEffect>("man_hurt");
            woman_screamSFX = Content.Load<SoundEffect>("woman_hurt");

            //Initalizing main background and planet
            backgroundTexture = Content.Load<Texture2D>("background");
            titlescreenTexture = Content.Load<Texture2D>("title_screen_tree");
            instructionsTexture = Content.Load<Texture2D>("instruction_screen");
            gameoverbackgroundTexture = Content.Load<Texture2D>("exploded_planet_endgame");
            winText = Content.Load<Texture2D>("youWin_img");
            loseText = Content.Load<Texture2D>("youLose_img");
            
            planetTexture = Content.Load<Texture2D>("planet2");
            sunTexture = Content.Load<Texture2D>("Sun_final");
            sungodTexture = Content.Load<Texture2D>("Sun_diety");
            earthgodTexture = Content.Load<Texture2D>("earth_deity");
            comettrailTexture = Content.Load<Texture2D>("cometTrail_effect");

            // The sun is created here and the planet placed in objects so the lists hold something
            // before the first round; InitializeGame replaces both the planet and the list
            // contents.
            planet = new Planet(planetTexture, sun);
            sun = new Sun(sunTexture, 512, 384);
            objects.Add(planet);

            //initializing asteroid pool
            asteroidTextures = new Texture2D[3];
            asteroidTextures[0] = Content.Load<Texture2D>("asteroid_1");
            asteroidTextures[1] = Content.Load<Texture2D>("asteroid_2");
            asteroidTextures[2] = Content.Load<Texture2D>("asteroid_3");

           //initilaizes nature textures
            natureTextures = new Texture2D[2];
            natureTextures[0] = Content.Load<Texture2D>("space_plant1");
            natureTextures[1] = Content.Load<Texture2D>("space_plant2");

            //junk space debrie textures
            junkTextures = new Texture2D[3];
            junkTextures[0] = Content.Load<Texture2D>("junk1");
            junkTextures[1] = Content.Load<Texture2D>("junk2");
            junkTextures[2] = Content.Load<Texture2D>("junk3");

            //people
            person1Textures = new Texture2D[30];
            person2Textures = new Texture2D[30];

            for(int i = 0; i < 30; i++)
            {
                person1Textures[i] = Content.Load<Texture2D>("person1_" + (i + 1));
                person2Textures[i] = Content.Load<Texture2D>("person2_" + (i + 1));
            }

            //initalizes comet
            cometTexture = Content.Load<Texture2D>("comet_core");
            
            //Initializes dercoriative items
            atmo = Content.Load<Texture2D>("atmoshpere");
            shade = Content.Load<Texture2D>("shadow2");
            p_dead = Content.Load<Texture2D>("planet_dead");
            p_dry = Content.Load<Texture2D>("planet_less");
            p_wet = Content.Load<Texture2D>("planet_water");
            p_flood = Content.Load<Texture2D>("planet_flood");
            explosionTexture = Content.Load<Texture2D>("explode_1");

            //Initalizes color changing filter
            colorClean = new Color(255, 255, 255, 255);
            colorDirt = new Color(255, 255, 255, 0);

            // Single person frame kept for decorative use.
            personTexture = Content.Load<Texture2D>("person1_1");

            held_object = null;
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Input is read before the state switch so every state sees this frame's mouse state,
            // mouseHeld and sun-drag result.
            KeyboardState newState = Keyboard.GetState();
            ProcessMouse();
            

            if (newState.IsKeyDown(Keys.Escape))
            {
                Exit();
            }

            switch (state)
            {
                case State.GAMEPLAY:
                    // Gameplay music is started whenever nothing is playing, which covers the
                    // frame after the instructions screen stops the title song.
                    if (MediaPlayer.State != MediaState.Playing)
                    {
                        MediaPlayer.Play(gameplaySong);
                        MediaPlayer.IsRepeating = true;
                    }
                    // A held object that has been flagged for deletion is released here, before
                    // the removal loop drops it from objects.
                    if (objectHeld)
                    {
                        if (held_object.delete_me)
                        {
                            held_object.tint = Color.White;
                            objectHeld = false;
                            held_object = null;
                        }
                    }

                    ///object Spawns
                    //Natures
                    if (rand.Next(0, 1000) < 30)
                    {
                        if (nature_count < MAX_NATURE)
                        {
                            Nature n = new Nature(natureTextures[rand.Next(natureTextures.Length)], planet);
                            GenerateRandomSpaceObject(n);
                            float maxSpeed = (float)rand.NextDouble() * 2;
                            // The spawn point is at least 100 pixels outside the screen and the
                            // planet is at the centre, so this vector is never zero before
                            // Normalize.
                            Vector2 direction = planet.position - n.position;
                            direction.Normalize();
                            direction = Vector2.Multiply(direction, maxSpeed);
                            n.velocity = direction;
                            objects.Add(n);
                            nature_count++;
                        }
                    }

                    if (rand.Next(0, 1000) < 30)
                    {
                        if (comet_count < MAX_COMET)
                        {
                            Comet c = new Comet(cometTexture , planet , comettrailTexture);
                            GenerateRandomSpaceObject(c);
                            float maxSpeed = (float)rand.NextDouble() * 2;
                            Vector2 direction = planet.position - c.position;
                            direction.Normalize();
                            direction = Vector2.Multiply(direction, maxSpeed);
                            c.velocity = direction;
                            objects.Add(c);
                            comet_count++;
                        }

                    }

                    if (rand.Next(0, 1000) < 30)
                    {
                        if (junk_count < MAX_JUNK)
                        {
                            Junk j = new Junk(junkTextures[rand.Next(junkTextures.Length)], planet);
                            GenerateRandomSpaceObject(j);
                            float maxSpeed = (float)rand.NextDouble() * 2;
                            Vector2 direction = planet.position - j.position;
                            direction.Normalize();
                            direction = Vector2.Multiply(direction, maxSpeed);
                            j.velocity = direction;
                            objects.Add(j);
                            junk_count++;
                        }
                    }

                    // Space Rock Spawner
                    if (rand.Next(0, 1000) < 30)
                    {
                        if (asteroid_count < MAX_ASTEROIDS)
                        {
                            Asteroid temp_asteroid = new Asteroid(asteroidTextures[rand.Next(asteroidTextures.Length)] , planet , explosionTexture);
                            GenerateRandomSpaceObject(temp_asteroid);
                            float maxSpeed = (float)rand.NextDouble() * 2;
                            Vector2 direction = planet.position - temp_asteroid.position;
                            direction.Normalize();
                            direction = Vector2.Multiply(direction, maxSpeed);
                            temp_asteroid.velocity = direction;
                            asteroid_count++;

                            objects.Add(temp_asteroid);
                        }

                    }

                    //UPDATE//
                    sun.Update(gameTime, particles);


                    foreach (SpaceObject s in objects)
                    {
                        s.Update(gameTime, particles);
                    }

                    foreach (SpaceObject temp in objects)
                    {
                        temp.CheckCollision(objects, particles);
                    }

                    foreach (SpaceObject temp_particle in particles)
                    {
                        temp_particle.Update(gameTime, particles);
                    }

                    //Remove objects framework
                    for (int i = 0; i < particles.Count; i++)
                    {
                        SpaceObject temp_p = particles[i];
                        if (temp_p.delete_me == true)
                        {
                            particles.Remove(temp_p);
                            i--;
                        }
                    }

                    // As objects are removed, the counter for their type is decremented so the
                    // spawners can refill; asteroids also play an explosion and people a scream.
                    for (int i = 0; i < objects.Count; i++)
                    {
                        SpaceObject temp = objects[i];
                        if (temp.delete_me == true)
                        {
                            if(temp is Asteroid)
                            {
                                small_explosionSFX.Play();
                                asteroid_count--;
                            }
                            if (temp is Junk)
                            {
                                junk_count--;
                            }
                            if (temp is Comet)
                            {
                                comet_count--;

                            }
                            if (temp is Nature)
                            {
                                nature_count--;
                            }

                            if (temp is Person)
                            {
                                man_screamSFX.Play();
                            }

                            
                            objects.Remove(temp);
                            i--;
                        }

                    }

                    // Same minimum-speed rule as in InitializeGame.
                    float smallestRSpeed = 0.00001f;

                    // When the planet reports a birth, one new person is added, using either
                    // animation set with equal chance from rand.Next(2).
                    if (planet.Reproduce())
                    {
                        Person p;
                        if(rand.Next(2) == 1)
                        {
                            p = new Person(person2Textures, planet);
                            p.speed = ( (float)rand.NextDouble() - .5f ) / 100;
                            if (p.speed < smallestRSpeed && p.speed > -smallestRSpeed)
                            {
                                p.speed = 0.001f;
                            }
                            p.rotation = rand.Next(-ANGLE_VARIATION, ANGLE_VARIATION) * (float)Math.PI / 180 + sun.angle;
                            objects.Add(p);
                        }
                        else
                        {
                            p = new Person(person1Textures, planet);
                            p.speed = ((float)rand.NextDouble() - .5f) / 100;
                            if (p.speed < smallestRSpeed && p.speed > -smallestRSpeed)
                            {
                                p.speed = 0.001f;
                            }
                            p.rotation = rand.Next(-ANGLE_VARIATION, ANGLE_VARIATION) * (float)Math.PI / 180 + sun.angle;
                            objects.Add(p);
                        }

                        planet.number_people++;
                        // The new person is updated once right away so it is placed before its
                        // first draw.
                        p.Update(gameTime, objects);
                    }
                    // Writes the population to the trace output every gameplay frame.
                    Trace.WriteLine("people:" + planet.number_people);
                    // The losing check comes first, so a frame that meets both the losing and the
                    // winning conditions ends as a loss. With planet scale 1 the water limit is
                    // getScaledInt(280) = 560.
                    if (planet.number_people == 0 || planet.water_score > getScaledInt(280))
                    {
                        state = State.GAMEOVER_BAD;
                        MediaPlayer.Stop();
                        MediaPlayer.Play(gameoverSong);
                        // The ending song plays once; the game-over states never restart music.
                        MediaPlayer.IsRepeating = false;
                    }
                    else if (planet.mass > Planet.MAX_MASS)
                    {
                        state = State.GAMEOVER_GOOD;
                        MediaPlayer.Stop();
                        MediaPlayer.Play(gameoverSong);
                        MediaPlayer.IsRepeating = false;
                    }
                    break;
                case State.TITLE_SCREEN:
                    // Title music loops and is restarted whenever nothing is playing.
                    if (MediaPlayer.State != MediaState.Playing)
                    {
                        MediaPlayer.IsRepeating = true;
                        MediaPlayer.Play(titleSong);
                    }
                    if (mouse.LeftButton == ButtonState.Pressed)
                    {
                        changeState = true;
                    }

                    // mouseHeld is false only after the button comes up, so the screen changes on
                    // release rather than on press.
                    if (changeState && !mouseHeld)
                    {
                        state = State.INSTRUCTIONS_SCREEN;
                        changeState = false;
                    }


                    break;

                case State.INSTRUCTIONS_SCREEN:
                    if (mouse.LeftButton == ButtonState.Pressed)
                    {
                        changeState = true;
                    }

                    if (changeState && !mouseHeld)
                    {
                        state = State.GAMEPLAY;
                        changeState = false;
                        MediaPlayer.Stop();
                        // The title song is stopped so the gameplay branch starts its own song on
                        // the next frame, and the world is rebuilt only at this point.
                        InitializeGame(gameTime);
                    }
                    break;

                case State.GAMEOVER_BAD:
                    if (mouse.LeftButton == ButtonState.Pressed)
                    {
                        changeState = true;
                    }

                    if (changeState && !mouseHeld)
                    {
                        state = State.TITLE_SCREEN;
                        changeState = false;
                        // Stopping the ending song lets the title branch start the title song on
                        // the next frame.
                        MediaPlayer.Stop();
                    }
                    break;


                case State.GAMEOVER_GOOD:
                    if (mouse.LeftButton == ButtonState.Pressed)
                    {
                        changeState = true;
                    }

                    if (changeState && !mouseHeld)
                    {
                        state = State.TITLE_SCREEN;
                        changeState = false;
                        MediaPlayer.Stop();
                    }
                    break;

               
            }
  
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The default Begin draws sprites in call order, so later draws cover earlier ones and
            // the layer depth arguments have no effect.
            spriteBatch.Begin();
            

            switch (state)
            {
                case State.GAMEPLAY:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DrawBackground();

                    // Atmosphere colour follows pollution: with blue 180 the other channels come
                    // out as red 35 and green 92.
                    colorClean.R = (byte)getAirred();
                    colorClean.G = (byte)getAirgreen();
                    colorClean.B = (byte)getAirblue();

                    sun.Draw(spriteBatch);
                    // The sun deity overlay appears only while the button that started on the sun
                    // is held down.
                    if (mouse.LeftButton == ButtonState.Pressed && sundrag) 
                    {
                        spriteBatch.Draw(sungodTexture, sun.position, null, Color.White, 0f, new Vector2(sungodTexture.Width / 2, sungodTexture.Height / 2), 1f, 0, 1f);
                    }

                    

                    // The atmosphere and shadow are centred on the fixed screen centre and scaled
                    // slightly larger than the planet, about 1.4 times for the atmosphere and 1.39
                    // times for the shadow.
                    spriteBatch.Draw(atmo, new Vector2(512, 384), null, colorClean, 0, new Vector2(atmo.Width / 2, atmo.Height / 2), ((planet.getScale() + (planet.getScale()) / 2.5f)), SpriteEffects.None, 1f);
                    spriteBatch.Draw(planet.texture, planet.position, null, Color.White,
                    planet.rotation, planet.origin, planet.scale, SpriteEffects.None, 1f);
                    condition(spriteBatch);

                    // The per-person die-off roll runs here, once per drawn gameplay frame,
                    // between the planet overlays and the sprites.
                    Death();

                    // The shadow is rotated by the sun's angle so it turns as the sun is dragged.
                    spriteBatch.Draw(shade, new Vector2(512, 384), null, Color.White, sun.getAngle(), new Vector2(shade.Width / 2, shade.Height / 2), ((planet.getScale() + (planet.getScale()) / 2.55f)), SpriteEffects.None, 1f);
                  
                    

                    foreach (SpaceObject s in objects)
                    {
                        s.Draw(spriteBatch);
                    }



                    foreach (SpaceObject s in particles)
                    {
                     s.Draw(spriteBatch);
                    }

                    // Shows the earth deity hand over a grabbed object, except while dragging the
                    // sun or when the planet itself is held.
                    if (objectHeld)
                        {
                            // Draw your mouse custom texture here
                        if (!sundrag && 
                                held_object != planet &&
                                held_object != null )
                            {
                                spriteBatch.Draw(earthgodTexture, held_object.position, null, Color.White, 0f, new Vector2(earthgodTexture.Width / 2 - 30, earthgodTexture.Height / 2), 0.15f, 0, 1f);
                            }
                        }
                    

                    break;


                case State.TITLE_SCREEN:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    // Leaving gameplay for the title clears the held flag so no grab carries into
                    // the next round.
                    objectHeld = false;
                   
                    DrawBackground();
                    spriteBatch.Draw(titlescreenTexture, screenRectangle, Color.White);
                    break;

                case State.INSTRUCTIONS_SCREEN:
                    DrawBackground();
                    spriteBatch.Draw(instructionsTexture, screenRectangle, Color.White);
                    break;

                case State.GAMEOVER_BAD:
                    // Game-over screens drop any held object and clear the button tracking.
                    mouseHeld = false;
                    held_object = null;
                    DrawBackground();
                    // The exploded planet is drawn at full size, positioned from the texture's own
                    // dimensions, with the result text over the whole screen.
                    DrawBadEarth(1, gameoverbackgroundTexture.Width / 1.5f,  gameoverbackgroundTexture.Height / 2);
                    spriteBatch.Draw(loseText, screenRectangle, Color.White);
                    break;

                case State.GAMEOVER_GOOD:
                    mouseHeld = false;
                    held_object = null;
                    DrawBackground();
                    DrawBadEarth(1, gameoverbackgroundTexture.Width / 2, gameoverbackgroundTexture.Height / 2);
                    spriteBatch.Draw(winText, screenRectangle, Color.White);
                    break;
            }

            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws at most one water-condition overlay over the planet, using thresholds scaled by
        /// planet size. With scale 1 the bands are dead below 100, dry from 100 to 199, wet from
        /// 300 to 399 and flooded above 400; other values, including 200 to 299, draw none.
        /// </summary>
        private void condition(SpriteBatch s)
        {
            if (planet.water_score < getScaledInt(50))
            {
               s.Draw(p_dead, new Vector2(512, 384), null, Color.White, planet.rotation, new Vector2(p_dead.Width / 2, p_dead.Height / 2), planet.getScale(), SpriteEffects.None, 1f);
            }

            else if (planet.water_score < getScaledInt(100) && planet.water_score >= getScaledInt(50))
            {
                s.Draw(p_dry, new Vector2(512, 384), null, Color.White, planet.rotation, new Vector2(p_dry.Width / 2, p_dry.Height / 2), planet.getScale(), SpriteEffects.None, 1f);
            }

            else if (planet.water_score < getScaledInt(200) && planet.water_score >= getScaledInt(150))
            {
               s.Draw(p_wet, new Vector2(512, 384), null, Color.White, planet.rotation, new Vector2(p_wet.Width / 2, p_wet.Height / 2), planet.getScale(), SpriteEffects.None, 1f);
            }

            if (planet.water_score > getScaledInt(200))
            {
              s.Draw(p_flood, new Vector2(512, 384), null, Color.White, planet.rotation, new Vector2(p_flood.Width / 2, p_flood.Height / 2), planet.getScale(), SpriteEffects.None, 1f);
            }
        }

        /// <summary>
        /// Returns n^4 * scale / 4, growing with the fourth power of the argument; getAirblue uses
        /// it only with 2, giving 4 * scale.
        /// </summary>
        public double getScaledDou(int inNum)
        {
            return inNum * planet.getScale() * inNum * inNum * inNum / 4f;
        }
        /// <summary>
        /// Doubles a threshold and scales it by planet size, then truncates: 50 at scale 1.5 gives
        /// 150.
        /// </summary>
        public int getScaledInt(int inNum)
        {
            return (int)(inNum * planet.getScale() * 2);
        }

        /// <summary>
        /// Reads the mouse once per Update and handles, in order, starting, continuing and ending a
        /// sun drag, picking or flinging an object, and the mouseHeld flag. It stores the state for
        /// edge detection next frame.
        /// </summary>
        private void ProcessMouse()
        {
            mouse = Mouse.GetState();
            
            // A sun drag can start only on the frame the button goes down, so sweeping onto the
            // sun with the button already down does not grab it.
            if (mouse.LeftButton == ButtonState.Pressed && mousePast.LeftButton == ButtonState.Released)
            {
                if (sunCheck())
                {
                    sundrag = true;
                }
            }

            if (mouse.LeftButton == ButtonState.Pressed && sundrag == true)
            {
                // While the drag lasts, the sun's angle follows the cursor every frame.
                sun.setAngle(mouse.X, mouse.Y);
            }

            if (mouse.LeftButton == ButtonState.Released)
            {
                sundrag = false;
            }

            Vector2 mousePosition = new Vector2(mouse.X, mouse.Y);

            /*Object picking for force based drag*/
            if (sundrag == false)
            {
                // Picking is tested on every frame the button is down, not only on the press
                // frame, so moving over an object with the button held grabs it. The first object
                // in list order whose circle contains the cursor wins.
                if (objectHeld == false)
                {
                    if (mouse.LeftButton == ButtonState.Pressed)
                    {
                        //if Left mouse clicked 
                        foreach (SpaceObject s in objects)
                        {
                            Vector2 distVec = mousePosition - s.position;
                            //check if our mosuse is inside the object's radius
                            if (distVec.Length() < s.radius)
                            {
                                //give the user some positive feedback
                                held_position = mousePosition;
                                held_object = s;
                                held_object.tint = Color.Red;
                                objectHeld = true;
                                break;
                            }
                        }
                    }
                }
                else if (held_object != null && objectHeld)
                {
                    if (mouse.LeftButton == ButtonState.Released)
                    {
                        //if mouse released
                        //check if is still inside
                        if ((held_position - held_object.position).Length() < held_object.radius * 2)
                        {
                            var releasedV = mousePosition - held_object.position;
                            // Velocity is the release offset divided by DRAG_FACTOR, so pulling
                            // further throws harder.
                            held_object.velocity = releasedV / DRAG_FACTOR;
                        }
                        held_object.tint = Color.White;
                        held_object = null;
                        objectHeld = false;
                    }
                }
            }
            // mouseHeld goes true on any frame the button is down and false on the first frame it
            // is up; the menu states use this to wait for release.
            if (mouseHeld == false)
            {
                if (mouse.LeftButton == ButtonState.Pressed)
                {
                    mouseHeld = true;
                }
            }
            else if (mouseHeld == true)
            {
                if (mouse.LeftButton == ButtonState.Released)
                {
                    mouseHeld = false;
                }
            }
            mousePast = mouse;
        }

        /// <summary>
        /// Tests the cursor against an axis-aligned square of half-side getRad() around the sun's
        /// centre, with strict bounds, so points on the edge do not count.
        /// </summary>
        public bool sunCheck()
        {
            if (mouse.X > sun.getVec().X - sun.getRad() && mouse.X < sun.getVec().X + sun.getRad() && mouse.Y > sun.getVec().Y - sun.getRad() && mouse.Y < sun.getVec().Y + sun.getRad())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Blue falls as pollution rises: 255 - 3 * pollution / (getScaledDou(2) / 2), which is 255
        /// - 1.5 * pollution / scale. At scale 1, pollution 50 gives 180, and any value below 0 is
        /// clamped to 0.
        /// </summary>
        public int getAirblue()
        {
            if (((255.0) - ((planet.pollution_score * 3.0)) / (getScaledDou(2) / 2.0)) < 0)
            {
                return 0;
            }
            return (int)((255.0) - ((planet.pollution_score * 3.0)) / (getScaledDou(2) / 2.0));
        }
        /// <summary>
        /// Red rises from 0 toward 119 as blue falls; with blue 180 it is (int)(119 * 75 / 255) =
        /// 35.
        /// </summary>
        public int getAirred()
        {
            return (int)(119.0 * (1.0 - (getAirblue() / 255.0)));
        }
        /// <summary>
        /// Green starts at 100 and loses up to 29. With blue 180 it is 100 - 8 = 92.
        /// </summary>
        public int getAirgreen()
        {
            return 100 - (int)(29.0 * (1.0 - (getAirblue() / 255.0)));
        }

        /// <summary>
        /// Each frame every person can die from air quality with chance 1 in (blue*15 + 200). That
        /// is 1 in 4025 with clean air and 1 in 200 when blue is 0. During drought (water below
        /// getScaledInt(50)) there is an extra 3 in 1200 chance. A person dies at most once, and the
        /// i-- revisits the index that the next item has shifted into.
        /// </summary>
        public void Death()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                SpaceObject temp = objects[i];
                if (temp is Person)
                {
                    if (depopulate.Next(0, (getAirblue() * 15 + 200)) < 1)
                    {
                        objects.Remove(temp);
                        planet.Died();
                        i--;
                    }
                    else if (planet.water_score < getScaledInt(50) && depopulate.Next(0, 1200) < 3)
                    {
                        objects.Remove(temp);
                        planet.Died();
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Each pass removes the head of the list until the list is empty. The type counters are
        /// decremented the same way as in the removal loop in Update.
        /// </summary>
        public void killAll()
        {
            // Each object's counter is decremented so the counts stay consistent with the list,
            // and every asteroid removed here plays the explosion sound.
            while (objects.Count > 0)
            {
                SpaceObject temp = objects[0];
                if (temp is Asteroid)
                {
                    small_explosionSFX.Play();
                    asteroid_count--;
                }
                if (temp is Junk)
                {
                    junk_count--;
                }
                if (temp is Comet)
                {
                    comet_count--;

                }
                if (temp is Nature)
                {
                    nature_count--;
                }


                objects.Remove(temp);
            }

            // Particles are discarded without per-item handling.
            particles.Clear();
        }

        /// <summary>
        /// Fills the screen with the starfield background, drawn twice, and adds a small dead earth
        /// near the top left at 0.3 scale.
        /// </summary>
        private void DrawBackground()
        {
            spriteBatch.Draw(backgroundTexture, screenRectangle, Color.White );

            spriteBatch.Draw(backgroundTexture, screenRectangle, null, Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0f);


            //Minor background dead earth
            DrawBadEarth(.3f, 150, 100);
        }

        /// <summary>
        /// Draws the exploded-planet texture centred on (x, y) at the given scale with an orange
        /// tint.
        /// </summary>
        private void DrawBadEarth(float scale, float x , float y)
        {
            Vector2 midV = new Vector2(gameoverbackgroundTexture.Width / 2, gameoverbackgroundTexture.Height / 2);
            Vector2 backgroundV = new Vector2(x, y);
            spriteBatch.Draw(gameoverbackgroundTexture, backgroundV, null, Color.Orange, 0, midV, scale, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Places a new object 100 pixels beyond a randomly chosen screen edge at a random point
        /// along it, and gives it a random spin rate and size. It must be called once per object,
        /// since it multiplies the existing radius by the new scale.
        /// </summary>
        private void GenerateRandomSpaceObject(SpaceObject so)
        {
            float rotation = rand.Next(0, 360);
            // Spin rate lies in [-0.005, 0.005) so objects turn slowly in either direction.
            so.rotation_rate = ((float)rand.NextDouble() - 0.5f) / 100;
            // The upper bound is exclusive, so orientation is 1 to 4: left, right, top or bottom
            // edge.
            int orientation = rand.Next(1, 5);
            float x_position = 0;
            float y_position = 0;

            if (orientation == 1)
            {
                x_position = -100;
                y_position = rand.Next(0, screenHeight );
            }
            else if (orientation == 2)
            {
                x_position = screenWidth + 100;
                y_position = rand.Next(0, screenHeight );
            }
            else if (orientation == 3)
            {
                y_position = -100;
                x_position = rand.Next(0, screenWidth );
            }
            else if (orientation == 4)
            {
                y_position = screenHeight + 100;
                x_position = rand.Next(0, screenWidth);
            }
            Random temp = new Random();
            // Next(0, 50) gives 0 through 49, so scale runs from 1.5 at 0 down to 0.52 at 49.
            so.scale = 1 + (.5f - temp.Next(0,50) / 50.0f); 
            // Collision and picking radius grow or shrink with the sprite so the circle matches
            // the drawn size.
            so.radius = so.radius * so.scale;
            so.position = new Vector2(x_position, y_position);
        }
    }
}

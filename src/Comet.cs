/*
 * Drives a comet with the same straight-line motion, off-screen deletion and elastic bounce as the
 * other drifting bodies, and adds a trail. Update adds a trail Particle to the list it is given
 * each time the accumulated milliseconds pass timerInterval. CheckCollision merges the comet into
 * its planet when its centre enters a Planet, without the explosion an Asteroid makes. It also
 * flags the comet for deletion on touching an Asteroid or Junk. Collision handling reads the
 * frame_ snapshot that Update writes, so Update must run before CheckCollision for those values to
 * be current.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace world2 {
    class Comet : SpaceObject {
        Planet planet;
        Texture2D trailTexture;
        /// <summary>
        /// Each comet owns its own Random, used only for trail particle rotation.
        /// </summary>
        Random rand;

        public Comet(Texture2D t, Planet p, Texture2D tt) {
            planet = p;
            trailTexture = tt;
            texture = t;
            scale = 1f;
            mass = 1000;
            is_collidable = true;
            radius = t.Width / 2;
            origin = new Vector2(t.Width / 2, t.Height / 2);
            delete_me = false;
            rand = new Random();
            // With an interval of 0, any frame where at least 1 ms has been added spawns a trail
            // particle.
            timerInterval = 0;
            // Mass ends up as the texture width, replacing the 1000 above.
            mass = t.Width;
        }

        public override void Draw(SpriteBatch s) {
            s.Draw(texture, position, null, tint, rotation, origin, scale, SpriteEffects.None, 1.0f);
        }

        /// <summary>
        /// The list passed in receives the trail particles, not only objects to check.
        /// </summary>
        public override void Update(GameTime gt, List<SpaceObject> part) {
            position += velocity;
            rotation += rotation_rate;

            // A null GameTime moves the comet but adds no trail.
            if (gt != null) {
                // Milliseconds is the 0–999 millisecond component of the elapsed TimeSpan.
                timer += gt.ElapsedGameTime.Milliseconds;

                if (timer > timerInterval) {
                    Particle par = new Particle(trailTexture, 5);
                    par.position = position;
                    // Random rotation in [0, 1) radians, so successive trail particles differ
                    // slightly in angle.
                    par.rotation = (float)rand.NextDouble();
                    part.Add(par);
                    timer = 0;

                }

            }

            if (position.X < -Game1.offside || position.X > Game1.screenWidth + Game1.offside) {
                delete_me = true;
            }

            if (position.Y < -Game1.offside || position.Y > Game1.screenHeight + Game1.offside) {
                delete_me = true;
            }

            frame_position = position;
            frame_velocity = velocity;
            frame_rotation = rotation;
        }

        public override void CheckCollision(List<SpaceObject> objs, List<SpaceObject> parts) {
            if (!is_collidable) {
                return;
            }


            foreach (SpaceObject so in objs) {
                if (this != so) {

                    // Merging hands this comet to the planet field, whose AddSpaceObject raises
                    // water by 25 per unit of scale.
                    if (so is Planet) {
                        Vector2 d = position - so.position;
                        if (Math.Abs(d.Length()) < so.radius) {
                            planet.AddSpaceObject(this);
                            delete_me = true;
                        }
                    }

                    // Same snapshot-based elastic formula as Asteroid; equal masses swap
                    // velocities.
                    if (so.is_collidable) {
                        Vector2 d = position - so.position;
                        if (Math.Abs(d.Length()) < radius + so.radius) {
                            velocity = (Vector2.Multiply(frame_velocity, mass - so.mass) + Vector2.Multiply(so.frame_velocity, 2 * so.mass)) / (mass + so.mass);
                        }
                    }

                    // Runs after the bounce above, so a comet hitting an Asteroid or Junk both
                    // changes velocity and is flagged for deletion in the same pass.
                    if (so is Asteroid || so is Junk) {
                        Vector2 d = position - so.position;
                        if (Math.Abs(d.Length()) < radius + so.radius) {
                            delete_me = true;
                        }

                    }
                }
            }
        }
    }
}

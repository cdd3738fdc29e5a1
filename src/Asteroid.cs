/*
 * Moves a rock in a straight line with a constant spin and flags it for removal once it leaves the
 * screen by more than Game1.offside on either axis. Update also copies position, velocity and
 * rotation into the frame_ fields. CheckCollision then reads those copies, so bounces use values
 * from before any collision changed them. When the rock's centre enters a Planet, the rock is
 * merged into the planet it was built with, flagged for deletion, and an Explosion is added to the
 * parts list.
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
    class Asteroid : SpaceObject {
        Planet planet;
        Texture2D explosionTexture;

        public Asteroid(Texture2D t, Planet p, Texture2D e) {
            planet = p;
            explosionTexture = e;
            texture = t;
            scale = 1f;
            mass = 1000;
            is_collidable = true;
            // Integer division, so a 65-pixel-wide texture gives radius 32.
            radius = t.Width / 2;
            origin = new Vector2(t.Width / 2, t.Height / 2);
            delete_me = false;
            // The mass of 1000 set above is replaced here by the texture width, so a 64-pixel-wide
            // sprite has mass 64.
            mass = t.Width;
        }

        public override void Draw(SpriteBatch s) {
            s.Draw(texture, position, null, tint, rotation, origin, scale, SpriteEffects.None, 1.0f);
        }

        public override void Update(GameTime gt, List<SpaceObject> objs) {
            position += velocity;
            rotation += rotation_rate;

            if (position.X < -Game1.offside || position.X > Game1.screenWidth + Game1.offside) {
                delete_me = true;
            }

            if (position.Y < -Game1.offside || position.Y > Game1.screenHeight + Game1.offside) {
                delete_me = true;
            }

            // Snapshot read by CheckCollision, both on this object and on others colliding with
            // it.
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

                    // Only the planet's radius is tested, so merging needs this centre inside the
                    // planet's disc, not mere edge contact; the merge goes to the planet field,
                    // not to so.
                    if (so is Planet) {
                        Vector2 d = position - so.position;
                        if (Math.Abs(d.Length()) < so.radius) {
                            planet.AddSpaceObject(this);
                            delete_me = true;
                            Explosion ex = new Explosion(explosionTexture, 10);
                            ex.position = position;
                            parts.Add(ex);
                        }
                    }

                    if (so.is_collidable) {
                        Vector2 d = position - so.position;
                        if (Math.Abs(d.Length()) < radius + so.radius) {
                            // Per-component elastic collision v1' = (v1(m1-m2) + 2·m2·v2)/(m1+m2),
                            // using snapshot velocities so the order of CheckCollision calls does
                            // not matter; with masses 64 and 64 and other velocity (2,0) the
                            // result is (2,0), a swap. With several overlaps, the last one in list
                            // order sets the velocity.
                            velocity = (Vector2.Multiply(frame_velocity, mass - so.mass) + Vector2.Multiply(so.frame_velocity, 2 * so.mass)) / (mass + so.mass);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Moves a piece of debris in a straight line with a constant spin and flags it for removal once it
 * passes the screen edge plus Game1.offside. CheckCollision bounces it elastically off any
 * collidable object using the frame_ snapshot written at the end of Update. It merges the debris
 * into its planet when the debris centre falls inside a Planet's radius. Unlike Asteroid, the
 * merge adds no explosion, and the parts list is left untouched.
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
    class Junk : SpaceObject {
        Planet planet;

        public Junk(Texture2D t, Planet p) {
            planet = p;
            texture = t;
            scale = 1f;
            mass = 1000;
            is_collidable = true;
            radius = t.Width / 2;
            origin = new Vector2(t.Width / 2, t.Height / 2);
            delete_me = false;
            // Final mass is the texture width; 1000 is overwritten.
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

            // Snapshot consumed by collision code, so bounces read values fixed before any
            // CheckCollision call changes velocity.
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

                    // Only the planet radius counts, so the debris centre must lie inside the
                    // planet; AddSpaceObject then adds pollution, cuts nature and enlarges the
                    // planet.
                    if (so is Planet) {
                        Vector2 d = position - so.position;
                        if (Math.Abs(d.Length()) < so.radius) {
                            planet.AddSpaceObject(this);
                            delete_me = true;
                        }
                    }

                    if (so.is_collidable) {
                        Vector2 d = position - so.position;
                        if (Math.Abs(d.Length()) < radius + so.radius) {
                            // v' = (v·(m−m2) + 2·m2·v2)/(m+m2); a mass-32 piece at (1,0) hitting a
                            // resting mass-96 body ends at (−0.5,0).
                            velocity = (Vector2.Multiply(frame_velocity, mass - so.mass) + Vector2.Multiply(so.frame_velocity, 2 * so.mass)) / (mass + so.mass);
                        }
                    }
                }
            }
        }
    }
}

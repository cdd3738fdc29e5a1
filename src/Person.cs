/*
 * Drives a person who walks around the rim of its planet, cycling through animation frames on a
 * millisecond timer. SetRotation is the only place position is set: it turns an angle into a point
 * on the planet's surface, so walking just changes the angle. When the person is on the half of
 * the planet facing away from the sun, Update takes a trial step to choose the direction that
 * heads sunward and then moves six times faster. CheckCollision flags the person for deletion on
 * contact with an Asteroid or Junk.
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
    class Person : SpaceObject {
        public const float TWOPI = 6.2831855f;
        public const float SPEED_UP = 6.0f;
        private TimeSpan moveInterval;
        private bool speedUp = false;
        private Planet planet;
        public float speed;
        private TimeSpan lastMoved;
        private Texture2D[] frames;
        private int currentFrame = 0;

        public Person(Texture2D[] t, Planet p) {
            frames = t;
            moveInterval = new TimeSpan(0, 0, 2);
            planet = p;
            scale = 1f;
            speed = 0.01f;
            // Collision radius comes from the first frame's height; all frames are assumed the
            // same size for the shared origin.
            radius = t[0].Height / 2;
            origin = new Vector2(t[0].Width / 2, t[0].Height / 2);
            delete_me = false;
            currentFrame = 0;
            is_collidable = true;
            lastMoved = new TimeSpan();
            // Frame period in ms from the initial speed: 0.01 × 4000 = 40 ms; later sign flips of
            // speed leave it unchanged.
            timerInterval = (int)(speed * 4000);
        }

        public override void Draw(SpriteBatch s) {
            // Negative speed means walking toward decreasing angle, so the sprite is mirrored to
            // face that way.
            if (speed < 0) {

                // Adding PiOver2 stands the sprite upright along the radial direction; scale 1.7 −
                // planet scale gives 1.45 at the starting planet scale of 0.25, so people shrink
                // as the planet grows.
                s.Draw(frames[currentFrame], position, null, Color.White, rotation + MathHelper.PiOver2, origin, 1.7f - planet.getScale(), SpriteEffects.FlipHorizontally, 1.0f);

            } else {

                s.Draw(frames[currentFrame], position, null, Color.White, rotation + MathHelper.PiOver2, origin, 1.7f - planet.getScale(), SpriteEffects.None, 1.0f);

            }
        }

        public void SetRotation(float r) {
            rotation = r;
            // Distance from the centre is the planet radius plus the drawn half-height, so the
            // person stands on the surface; rotation 0, planet radius 50, radius 16, planet scale
            // 0.25 gives px = 50 + 16·1.45 = 73.2, py = 0.
            float px = (float)(Math.Cos(rotation) * (planet.radius)) + (float)(Math.Cos(rotation) * (radius * (1.7f - planet.getScale())));
            float py = (float)(Math.Sin(rotation) * (planet.radius)) + (float)(Math.Sin(rotation) * (radius * (1.7f - planet.getScale())));
            position = planet.position + new Vector2(px, py);
        }

        public override void Update(GameTime gt, List<SpaceObject> objs) {
            if (gt != null) {
                timer += gt.ElapsedGameTime.Milliseconds;

                if (timer > timerInterval) {
                    currentFrame = (currentFrame + 1) % frames.Length;
                    timer = 0;
                }

            }

            // Both vectors are normalised, so the dot product is the cosine of the angle between
            // the sun direction and the person's direction from the centre; it is negative beyond
            // 90°.
            Vector2 sunpoint = planet.sun.position - planet.position;
            Vector2 personpoint = position - planet.position;
            sunpoint.Normalize();
            personpoint.Normalize();
            float angle = Vector2.Dot(sunpoint, personpoint);
            if (angle < 0.0f) {
                // Trial step: move forward by speed, measure the direction, then step back so the
                // real move below starts from the original angle.
                SetRotation(rotation + speed);
                personpoint = position - planet.position;
                personpoint.Normalize();
                SetRotation(rotation - speed);
                float temp = Vector2.Dot(sunpoint, personpoint);
                // If the trial step lowered the cosine, it led further from the sun, so the
                // walking direction is reversed.
                if (temp < angle) {
                    speed = -speed;
                }
                speedUp = true;
            } else {
                speedUp = false;
            }

            if (speedUp) {
                // On the far side the step is speed × 6, e.g. 0.06 rad per frame instead of 0.01.
                SetRotation(rotation + (speed * SPEED_UP));
            } else {
                SetRotation(rotation + speed);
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
                    // Only Asteroid and Junk kill a person; comets and other bodies pass through.
                    if (so is Asteroid || so is Junk) {
                        Vector2 d = position - so.position;
                        if (Math.Abs(d.Length()) < radius + so.radius) {
                            // Decrements the planet count directly, once per death even when
                            // several objects hit the person in one frame.
                            if (!delete_me) {
                                planet.number_people--;
                            }
                            delete_me = true;
                        }

                    }
                }
            }
        }
    }
}

/*
 * A timed sprite that moves and spins at fixed rates and shrinks each time its millisecond timer
 * passes the interval. It flags itself for deletion once life goes below zero. Collision checks
 * return at once because the texture constructor turns is_collidable off.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace world2
{
    class Particle : SpaceObject
    {
        public int life;

        public Particle()
        {
        }

        public Particle(Texture2D t, int l)
        {
            this.texture = t;
            this.scale = 1;
            this.mass = 1000;
            this.is_collidable = true;
            
            this.radius = t.Width / 2;
            this.origin = new Vector2(t.Width / 2, t.Height / 2);
            this.delete_me = false;
            this.life = 10;
            this.is_collidable = false;
            // Every 100 ms life drops by one and scale shrinks to 85%. From life 10 the particle
            // is flagged on the eleventh tick, at about 0.17 of its original size.
            this.timerInterval = 100;
            this.mass = t.Width;

        }


        public override void Draw(SpriteBatch s)
        {
            s.Draw(texture,
                position,
                null,
              
                tint,
                rotation,
                origin,
                this.scale,
                SpriteEffects.None,
                1.0f
                );
        }

        public override void Update(GameTime gt, List<SpaceObject> part)
        {
            
            position += this.velocity;
            rotation += rotation_rate;

            // With a null GameTime the particle still moves but never ages or expires.
            if (gt != null)
            {
                timer += gt.ElapsedGameTime.Milliseconds;
                if (timer > timerInterval)
                {
                    life--;
                    scale *= .85f;
                    // Resetting to zero discards the overshoot, so each tick lasts at least the
                    // interval plus whatever milliseconds went past it.
                    timer = 0;
                }
            }

            if (this.life < 0)
                this.delete_me = true;

            frame_position = position;
            frame_velocity = velocity;
            frame_rotation = rotation;

        }

        public override void CheckCollision(List<SpaceObject> objs, List<SpaceObject> parts)
        {
            if (!is_collidable)
                return;
        }
    }
}

/*
 * A short-lived sprite that starts at a tenth of its texture size and grows on each timer tick
 * until its life runs out. It moves, spins and refreshes its frame_ snapshot like Particle, and
 * inherits drawing and collision from it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace world2
{
    class Explosion : Particle
    {

        

        public Explosion(Texture2D t, int l)
        {
            this.texture = t;
            this.scale = .1f;
            this.mass = 1000;
            this.is_collidable = true;
            
            this.radius = t.Width / 2;
            this.origin = new Vector2(t.Width / 2, t.Height / 2);
            this.delete_me = false;
            this.life = 10;
            this.is_collidable = false;
            // Ages twice as fast as Particle: every 50 ms life drops by one and scale grows 35%.
            // From life 10 it is flagged on the eleventh tick, at about 0.1 × 1.35^11 ≈ 2.7 scale.
            this.timerInterval = 50;
            this.mass = t.Width;

        }
        public override void Update(GameTime gt, List<SpaceObject> part)
        {
            position += this.velocity;
            rotation += rotation_rate;

            if (gt != null)
            {
                timer += gt.ElapsedGameTime.Milliseconds;
                if (timer > timerInterval)
                {
                    life--;
                    scale *= 1.35f;
                    timer = 0;
                }
            }

            if (this.life < 0)
                this.delete_me = true;

            frame_position = position;
            frame_velocity = velocity;
            frame_rotation = rotation;

        }
    }
}

/*
 * A drifting object that moves by its own velocity each update and is flagged for removal once it
 * strays more than offside pixels past any screen edge. During collision checks it either hands
 * itself to its planet or bounces off other collidable objects. Its frame_ fields are refreshed at
 * the end of Update so that collision code reads a stable snapshot.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace world2
{
    class Nature : SpaceObject
    {
        public const int offside = 100;
        Planet planet = null;

        public Nature(Texture2D t, Planet p)
        {
            
            planet = p;
            this.texture = t;
            this.scale = 1;
            this.mass = 1000;
            this.is_collidable = true;
            
            this.radius = t.Width / 2;
            this.origin = new Vector2(t.Width / 2, t.Height / 2);
            this.delete_me = false;
       
            // Mass ends up equal to the texture width in pixels, replacing the 1000 above, so
            // wider sprites weigh more in the bounce formula.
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

        public override void Update(GameTime gt, List<SpaceObject> objs)
        {
    
            position += this.velocity;
            rotation += rotation_rate;

            if (position.X < 0 - offside)
                this.delete_me = true;
            if (position.X > Game1.screenWidth + offside)
                this.delete_me = true;

            if (position.Y < 0 - offside)
                this.delete_me = true;

            if (position.Y > Game1.screenHeight + offside)
                this.delete_me = true;


            frame_position = position;
            frame_velocity = velocity;
            frame_rotation = rotation;

        }


        public override void CheckCollision(List<SpaceObject> objs, List<SpaceObject> parts)
        {
            if (!is_collidable)
                return;
            foreach (SpaceObject s in objs)
                if (this != s)
                {
                    if (s is Planet)
                    {
                        Vector2 dif = this.position - s.position;
                        if (Math.Abs(dif.Length()) < s.radius)
                        {
                            // Coming within any Planet's radius passes this object to the planet
                            // given at construction and flags it for removal.
                            planet.AddSpaceObject(this);
                            this.delete_me = true;
                        }
                    }

                    if (s.is_collidable)
                    {
                        Vector2 dif = this.position - s.position;
                        if (Math.Abs(dif.Length()) < this.radius + s.radius)
                            this.velocity = (Vector2.Multiply(this.frame_velocity, this.mass - s.mass) + Vector2.Multiply(s.frame_velocity, (2 * s.mass))) / (this.mass + s.mass);

                    }

                }



        }

    }
}

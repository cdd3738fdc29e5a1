/*
 * Base type for the moving objects. Public fields hold the motion, drawing and collision state
 * that subclasses set in their constructors. Draw and Update do nothing until overridden, and
 * CheckCollision supplies a default bounce.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace world2
{
    public  class SpaceObject
    {
        public Vector2 position;
        public Vector2 velocity;

        /// <summary>
        /// These hold the state as of the end of the last Update, so collision code can read them
        /// instead of live values.
        /// </summary>
        public Vector2 frame_position;
        public Vector2 frame_velocity;
        public float frame_rotation;
        public Vector2 origin;
        public float rotation;

        public float radius;
        public float mass;
        public float scale;

        public float rotation_rate;
         public bool is_collidable;
          public bool delete_me;
        
        public Color tint; 
        public Texture2D texture;
        public int timer;
        public int timerInterval;

        public SpaceObject()
        {
            tint = Color.White;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so tint keeps the default
        /// Color value rather than White.
        /// </summary>
        public SpaceObject(Texture2D t)
        {
            this.texture = t;
        }

        public virtual void Draw(SpriteBatch s)
        {
        }

        public virtual void Update(GameTime gt, List<SpaceObject> objs)
        {
        }

        public virtual void CheckCollision(List<SpaceObject> objs, List<SpaceObject> parts)
        {
            if (!is_collidable)
                return;
            // Only a velocity heading toward an overlapping neighbour is reversed, so a neighbour
            // it is already leaving, or a contact lasting several frames, does not flip it back.
            foreach (SpaceObject s in objs)
                if (this != s && s.is_collidable)
                    if (Math.Abs((position - s.position).Length()) < this.radius + s.radius && Vector2.Dot(velocity, s.position - position) > 0)
                        velocity = -velocity;
        }
 
    }
}

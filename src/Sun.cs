/*
 * Moves the sun around a fixed midpoint at a radius of 350 pixels. Update places the sun at the
 * current angle, rounded down to whole pixels, then Orbit decreases the angle by 0.001. Each drawn
 * position therefore lags the stored angle by one step. setAngle lets a caller jump the sun to
 * point from the midpoint toward any screen coordinate.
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
    class Sun : SpaceObject {
        int distance, midx, midy;
        public float angle;

        public Sun(Texture2D t, int mx, int my) {

            texture = t;
            scale = 1f;
            distance = 350;
            angle = 2f;
            midx = mx;
            midy = my;
            origin = new Vector2(t.Width / 2, t.Height / 2);
            radius = t.Width / 2;
            delete_me = false;
        }

        public override void Draw(SpriteBatch s) {
            s.Draw(texture, position, null, Color.White, rotation, origin, scale, SpriteEffects.None, 1.0f);
        }

        public override void Update(GameTime gt, List<SpaceObject> objs) {
            // Casting to int truncates toward zero, so the sun moves in whole-pixel steps.
            position = new Vector2(
                    (int)((distance * Math.Cos(angle)) + midx),
                    (int)((distance * Math.Sin(angle)) + midy));

           // Orbit runs after positioning, so the next Update uses the decremented angle.
           Orbit();
        }

        public void Orbit() {
            angle -= 0.001f;
        }

        public Vector2 getVec() {
            return position;
        }

        public float getRad() {
            return radius;
        }
        public void setAngle(int X, int Y) {
            double ux = X - midx;
            double uy = Y - midy;
            // The midpoint itself gives no direction, so the angle is kept.
            if (ux == 0.0 && uy == 0.0) {
                return;
            }
            // Math.Atan only covers (−π/2, π/2), so points left of the midpoint add 3.14; X−midx =
            // −10, Y−midy = 0 gives angle 3.14.
            if (ux < 0.0f) {
                angle = 3.14f + (float)Math.Atan(uy / ux);
            } else {
                // When ux is 0, uy/ux is ±infinity and Atan returns ±π/2, straight below or above
                // the midpoint.
                angle = (float)Math.Atan(uy / ux);
            }
        }
        public float getAngle() {
            return angle + 2.4f;
        }
    }
}

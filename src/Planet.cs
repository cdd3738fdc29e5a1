/*
 * Models the planet as a store of mass, size and population limits, plus three ecology scores that
 * change every frame. AddSpaceObject is how other bodies feed it: each type changes mass, scale,
 * radius, max_pop or scores differently. Update drains water and adds pollution in proportion to
 * number_people, which Person and other callers change. Nature rises or falls depending on the
 * water level. Reproduce is a random gate capped by max_pop, and Draw renders nothing.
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
    class Planet : SpaceObject {
        public const int MAX_MASS = 12000;
        private float scale_step;
        private float initial_mass;
        public int number_people;
        public double max_pop;
        public double nature_score;
        public double pollution_score;
        public double water_score;
        private float baserad;
        public Sun sun;
        private Random populate;

        public Planet(Texture2D t,Sun s) {
            texture = t;
            sun = s;
            scale = 0.25f;
            initial_mass = mass = 1000;
            scale_step = 10;
            // Base radius from the texture width; the effective radius is always baserad × scale,
            // recomputed whenever scale changes.
            baserad = t.Width / 2 - 13;
            radius = baserad * scale;
            origin = new Vector2(t.Width / 2, t.Height / 2);
            delete_me = false;
            water_score = 40;
            nature_score = 10;
            pollution_score = 0;
            max_pop = 3.0;
            populate = new Random();
            number_people = 0;
        }

        public override void Draw(SpriteBatch s) {
        }
        public void setTexture(Texture2D newtexture) {
            texture = newtexture;
        }
        public override void Update(GameTime gt, List<SpaceObject> objs) {
            rotation += 0.0001f;
            // Per frame with 3 people and nature 10: water drops by 0.0012 + 0.0143, and pollution
            // changes by 0.03 − 0.02.
            water_score -= 0.0004 * number_people;
            water_score -= nature_score / 700;
            pollution_score += 0.01 * number_people;
            pollution_score -= nature_score / 500;
            // Clamping happens before the nature adjustment below, so nature can sit slightly
            // below zero until the next frame.
            if (water_score < 0) {
                water_score = 0;
            }
            if (nature_score < 0) {
                nature_score = 0;
            }
            if (pollution_score < 0) {
                pollution_score = 0;
            }
            // Water below 50 erodes nature by 0.03 per frame; strictly between 50 and 100 it grows
            // by 0.002; exactly 50 or 100 and above falls to the last branch, +0.01.
            if (water_score < 50) {
                nature_score -= 0.03;
            } else if (water_score < 100 && water_score > 50) {
                nature_score += 0.002;
            } else {
                nature_score += 0.01;
            }
            frame_position = position;
            frame_velocity = velocity;
            frame_rotation = rotation;
        }

        public void AddSpaceObject(SpaceObject so) {
            // Every absorbed object adds its mass, whatever its type.
            mass += so.mass;
            if (so is Asteroid) {
                // A scale-1 asteroid grows the planet by 0.005 scale and allows 0.25 more people.
                scale += 0.005f * so.scale;
                radius = baserad * scale;
                max_pop += 0.25 * so.scale;
            }
            if (so is Comet) {
                water_score += 25 * so.scale;
            }
            // Junk grows the planet twice as fast as an asteroid but adds 12 pollution and removes
            // 5 nature per unit of scale.
            if (so is Junk) {
                pollution_score += 12 * so.scale;
                nature_score -= 5 * so.scale;
                scale += 0.01f * so.scale;
                radius = baserad * scale;
                max_pop += 0.5 * so.scale;
            }
            if (so is Nature) {
                pollution_score -= 4 * so.scale;
                nature_score += 3 * so.scale;
            }
        }

        public float getScale() {
            return scale;
        }
        public bool Reproduce() {
            // Needs room under max_pop, and a draw of 0–2 from 0..119, i.e. 3 in 120 or 2.5% per
            // call; max_pop starts at 3.0, allowing three people.
            return number_people < max_pop && (populate.Next(0, 120) < 3);
        }
        public void Died()
        {
            number_people--;
        }
        public bool isOverPop()
        {
            return true;
        }
    }
}

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace world2.Tests
{
    /// <summary>
    /// A sun and a planet set up as Game1 sets them up, with the drifting objects and people in one
    /// list and the particles in another, stepped the way Game1.Update steps them.
    /// </summary>
    class World
    {
        public static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

        public readonly Sun Sun;
        public readonly Planet Planet;
        public readonly List<SpaceObject> Objects = new List<SpaceObject>();
        public readonly List<SpaceObject> Particles = new List<SpaceObject>();

        public World(GameFixture fixture)
        {
            Sun = new Sun(fixture.Texture(128), 512, 384);
            Planet = new Planet(fixture.Texture(256), Sun);
            Planet.position = new Vector2(512, 384);
            Objects.Add(Planet);
        }

        /// <summary>Adds an object at an offset from the planet's centre.</summary>
        public T Add<T>(T so, float dx, float dy) where T : SpaceObject
        {
            so.position = Planet.position + new Vector2(dx, dy);
            Objects.Add(so);
            return so;
        }

        public void Collide()
        {
            foreach (SpaceObject so in Objects)
                so.CheckCollision(Objects, Particles);
        }

        public void Step()
        {
            Sun.Update(Frame, Particles);
            foreach (SpaceObject so in Objects)
                so.Update(Frame, Particles);
            Collide();
            foreach (SpaceObject p in Particles)
                p.Update(Frame, Particles);
        }
    }
}

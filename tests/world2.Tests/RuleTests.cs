/*
 * Checks the game rules by building a World, a sun and planet with objects placed at offsets from
 * the planet's centre, and calling its Update and collision methods directly, then asserting on
 * flags, velocities and planet scores. All tests share the fixture's one running Game1 and its
 * textures. The death test swaps private Game1 fields by reflection so that Game1.Death acts on a
 * test world, and puts the game's own values back afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace world2.Tests
{
    [Collection("game")]
    public class RuleTests
    {
        readonly GameFixture fixture;

        public RuleTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        Texture2D T(int width) => fixture.Texture(width);

        [Fact]
        public void ObjectsWhoseCentreIsInsideThePlanetLandOnIt()
        {
            // A separate planet that is never touched holds the starting scale, radius and scores
            // that each case below is compared against.
            Planet fresh = new World(fixture).Planet;

            var w = new World(fixture);
            // A small offset from the centre puts the rock's centre inside the planet, so one
            // Collide pass must land it.
            var rock = w.Add(new Asteroid(T(64), w.Planet, T(32)), 10, 0);
            w.Collide();
            Assert.True(rock.delete_me);
            Assert.True(w.Planet.scale > fresh.scale && w.Planet.radius > fresh.radius);
            Assert.True(w.Planet.max_pop > fresh.max_pop);
            // Landing leaves exactly one particle, an Explosion at the spot where the rock was.
            Assert.Equal(rock.position, Assert.IsType<Explosion>(Assert.Single(w.Particles)).position);

            w = new World(fixture);
            var comet = w.Add(new Comet(T(64), w.Planet, T(5)), 0, -10);
            w.Collide();
            Assert.True(comet.delete_me);
            Assert.True(w.Planet.water_score > fresh.water_score);

            w = new World(fixture);
            var junk = w.Add(new Junk(T(64), w.Planet), -10, 0);
            w.Collide();
            Assert.True(junk.delete_me);
            Assert.True(w.Planet.pollution_score > fresh.pollution_score);
            Assert.True(w.Planet.nature_score < fresh.nature_score);
            Assert.True(w.Planet.scale > fresh.scale && w.Planet.radius > fresh.radius);

            w = new World(fixture);
            // Pollution is raised first so that the Nature landing can be seen lowering it.
            w.Planet.pollution_score = 20;
            var plant = w.Add(new Nature(T(64), w.Planet), 0, 10);
            w.Collide();
            Assert.True(plant.delete_me);
            Assert.True(w.Planet.pollution_score < 20);
            Assert.True(w.Planet.nature_score > fresh.nature_score);

            w = new World(fixture);
            // One pixel past the radius the centre is outside, so nothing lands: scale is
            // unchanged and no particle appears.
            var passing = w.Add(new Asteroid(T(64), w.Planet, T(32)), w.Planet.radius + 1, 0);
            w.Collide();
            Assert.False(passing.delete_me);
            Assert.Equal(fresh.scale, w.Planet.scale);
            Assert.Empty(w.Particles);
        }

        [Fact]
        public void CollisionsBounceObjectsAndDestroyCometsAndPeople()
        {
            var w = new World(fixture);
            // Both objects have the same texture width and are far from the planet, so after one
            // Step their velocities are exactly swapped.
            var a = w.Add(new Asteroid(T(64), w.Planet, T(32)), -300, -200);
            var b = w.Add(new Junk(T(64), w.Planet), -270, -200);
            a.velocity = new Vector2(1, 0);
            b.velocity = new Vector2(-2, 0.5f);
            w.Step();
            Assert.Equal(new Vector2(-2, 0.5f), a.velocity);
            Assert.Equal(new Vector2(1, 0), b.velocity);

            Func<Planet, SpaceObject>[] hitters = { p => new Asteroid(T(64), p, T(32)), p => new Junk(T(64), p) };
            foreach (var hitter in hitters)
            {
                w = new World(fixture);
                double water = w.Planet.water_score;
                // The comet is struck before it reaches the planet, so it is destroyed and the
                // planet's water stays the same.
                var comet = w.Add(new Comet(T(64), w.Planet, T(5)), 200, 0);
                w.Add(hitter(w.Planet), 230, 0);
                w.Collide();
                Assert.True(comet.delete_me);
                Assert.Equal(water, w.Planet.water_score);

                w = new World(fixture);
                var person = w.Add(new Person(new[] { T(16) }, w.Planet), 0, 0);
                // Add left the person at the planet's centre; SetRotation(0) moves it onto the
                // surface, and the hitter goes 20 px further along x.
                person.SetRotation(0);
                // The count is set to 1 so that the assert below shows it falls by exactly one
                // when the person dies.
                w.Planet.number_people = 1;
                w.Add(hitter(w.Planet), person.position.X - w.Planet.position.X + 20, 0);
                w.Collide();
                Assert.True(person.delete_me);
                Assert.Equal(0, w.Planet.number_people);
            }
        }

        [Fact]
        public void SunOrbitsAtItsDistanceAndFollowsTheDraggedPoint()
        {
            var w = new World(fixture);
            var mid = new Vector2(512, 384);
            w.Sun.Update(World.Frame, w.Particles);
            Vector2 start = w.Sun.position;
            for (int i = 0; i < 2000; i++)
            {
                w.Sun.Update(World.Frame, w.Particles);
                // Measured from (512, 384), the point the sun was built with, the sun stays 350 px
                // away, give or take 1.5, on every frame.
                Assert.InRange((w.Sun.position - mid).Length(), 348.5f, 351.5f);
            }
            // A move of more than 100 px over 2000 frames shows that the sun travels around its
            // orbit.
            Assert.True((w.Sun.position - start).Length() > 100);

            foreach (var target in new[] { new Vector2(812, 484), new Vector2(212, 284) })
            {
                // The two targets lie on opposite sides of the centre, at (300, 100) and (-300,
                // -100). A positive dot product puts the sun on the target's side, and a cross
                // product of at most 2 puts it on the line through the target.
                w.Sun.setAngle((int)target.X, (int)target.Y);
                w.Sun.Update(World.Frame, w.Particles);
                Vector2 toSun = w.Sun.position - mid, toward = Vector2.Normalize(target - mid);
                Assert.True(Vector2.Dot(toSun, toward) > 0);
                Assert.InRange(Math.Abs(toSun.X * toward.Y - toSun.Y * toward.X), 0f, 2f);
            }
        }

        [Fact]
        public void PlanetDrinksPollutesAndGrowsNatureByItsWater()
        {
            var w = new World(fixture);
            Planet p = w.Planet;
            p.number_people = 5;
            double water = p.water_score, pollution = p.pollution_score, nature = p.nature_score;
            // With water below 50 at the start, one update with five people lowers water and
            // nature and raises pollution.
            Assert.True(water < 50);
            p.Update(World.Frame, w.Objects);
            Assert.True(p.water_score < water);
            Assert.True(p.pollution_score > pollution);
            Assert.True(p.nature_score < nature);

            // With plenty of water, nature grows.
            p.water_score = 200;
            nature = p.nature_score;
            p.Update(World.Frame, w.Objects);
            Assert.True(p.nature_score > nature);

            p.number_people = 0;
            p.nature_score = 50;
            // With no people, a trace of water and no pollution, both must end at exactly 0, not
            // below it.
            p.water_score = 0.001;
            p.pollution_score = 0;
            p.Update(World.Frame, w.Objects);
            Assert.Equal(0, p.water_score);
            Assert.Equal(0, p.pollution_score);
        }

        [Fact]
        public void PlanetReproducesOnlyBelowItsPopulationLimit()
        {
            Planet p = new World(fixture).Planet;
            p.number_people = 2;
            // Reproduce is random: at least one of 1000 tries succeeds with two people, and none
            // succeeds at the rounded-up limit.
            Assert.Contains(true, Enumerable.Range(0, 1000).Select(_ => p.Reproduce()));
            p.number_people = (int)Math.Ceiling(p.max_pop);
            Assert.DoesNotContain(true, Enumerable.Range(0, 1000).Select(_ => p.Reproduce()));
        }

        /// <summary>Rolls the lowest value every time, so every death roll succeeds.</summary>
        class AlwaysLowest : Random
        {
            /// <summary>
            /// Returning the lower bound makes every death roll in Game1.Death succeed.
            /// </summary>
            public override int Next(int minValue, int maxValue) => minValue;
        }

        [Fact]
        public void DroughtAndDirtyAirKillEachPersonOnce()
        {
            var w = new World(fixture);
            w.Planet.water_score = 0;
            for (int i = 0; i < 3; i++)
                w.Add(new Person(new[] { T(16) }, w.Planet), 0, 0).SetRotation(i);
            w.Planet.number_people = 3;

            Game1 game = fixture.Game;
            var fields = new[] { "objects", "planet", "depopulate" }.Select(name =>
                typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)).ToArray();
            object[] saved = fields.Select(f => f.GetValue(game)).ToArray();
            // The order matches the field names above: the world's list, its planet and the forced
            // roller.
            object[] world = { w.Objects, w.Planet, new AlwaysLowest() };
            for (int i = 0; i < fields.Length; i++)
                fields[i].SetValue(game, world[i]);
            try
            {
                game.Death();
            }
            finally
            {
                // The saved values go back even if Death throws, so later tests sharing the game
                // see its real state.
                for (int i = 0; i < fields.Length; i++)
                    fields[i].SetValue(game, saved[i]);
            }

            // Only the planet is left and the count is 0, not negative, so each person is removed
            // once.
            Assert.Equal(w.Planet, Assert.Single(w.Objects));
            Assert.Equal(0, w.Planet.number_people);
        }

        [Fact]
        public void PeopleWalkTheSurfaceFasterOnTheNightSide()
        {
            var w = new World(fixture);
            w.Sun.Update(World.Frame, w.Particles);
            Vector2 toSun = w.Sun.position - w.Planet.position;
            // The angle from the planet to the sun: the day walker faces it and the night walker
            // faces the opposite way.
            float sunward = (float)Math.Atan2(toSun.Y, toSun.X);
            var day = new Person(new[] { T(16) }, w.Planet);
            var night = new Person(new[] { T(16) }, w.Planet);
            day.SetRotation(sunward);
            night.SetRotation(sunward + MathHelper.Pi);
            float surface = (day.position - w.Planet.position).Length();
            // People stand above the planet's radius, not on it.
            Assert.True(surface > w.Planet.radius);

            float Walk(Person person)
            {
                Vector2 before = person.position;
                person.Update(World.Frame, w.Objects);
                // Every step keeps the walker within 0.01 px of its starting distance from the
                // centre.
                Assert.Equal(surface, (person.position - w.Planet.position).Length(), 0.01);
                return (person.position - before).Length();
            }

            // A night step is six times as long as a day step, within 0.05.
            Assert.Equal(6, Walk(night) / Walk(day), 0.05);
            // A hundred more steps check, through the asserts in Walk, that the walker stays on
            // the surface.
            for (int i = 0; i < 100; i++)
                Walk(night);
        }

        [Fact]
        public void ParticlesAgeAndObjectsOffScreenAreFlagged()
        {
            var w = new World(fixture);
            var comet = w.Add(new Comet(T(64), w.Planet, T(5)), 200, 0);
            // Each comet update adds one Particle, so three updates leave three.
            for (int i = 0; i < 3; i++)
                comet.Update(World.Frame, w.Particles);
            Assert.Equal(3, w.Particles.Count);
            Assert.All(w.Particles, p => Assert.IsType<Particle>(p));

            var spark = new Particle(T(5), 5);
            var tick = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(101));
            spark.Update(tick, w.Particles);
            // After a 101 ms tick the spark has shrunk but is still alive, and it must be flagged
            // within 20 more ticks.
            Assert.True(spark.scale < 1);
            Assert.False(spark.delete_me);
            for (int i = 0; i < 20 && !spark.delete_me; i++)
                spark.Update(tick, w.Particles);
            Assert.True(spark.delete_me);

            var blast = new Explosion(T(64), 10);
            float scale = blast.scale;
            blast.Update(tick, w.Particles);
            Assert.True(blast.scale > scale);

            Func<SpaceObject>[] kinds =
            {
                () => new Asteroid(T(64), w.Planet, T(32)), () => new Comet(T(64), w.Planet, T(5)),
                () => new Junk(T(64), w.Planet), () => new Nature(T(64), w.Planet)
            };
            // Points 99 px past the edges of a 1024 by 768 area are kept, and points 101 px past
            // any edge are flagged.
            var inside = new[] { new Vector2(-99, -99), new Vector2(1123, 867) };
            var outside = new[] { new Vector2(-101, 300), new Vector2(1125, 300), new Vector2(500, -101), new Vector2(500, 869) };
            foreach (var kind in kinds)
            {
                foreach (var at in inside.Concat(outside))
                {
                    SpaceObject so = kind();
                    so.position = at;
                    so.Update(World.Frame, w.Particles);
                    // On failure the message names the object's type and position.
                    Assert.True(so.delete_me == outside.Contains(at), so.GetType().Name + " at " + at);
                }
            }
        }
    }
}

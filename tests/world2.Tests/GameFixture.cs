using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace world2.Tests
{
    /// <summary>
    /// One Game1 for the whole test assembly, created as Program creates it and run for one frame,
    /// which initializes it and loads all of its content. MonoGame keeps static state, so there is
    /// only ever one.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        readonly Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();

        public Game1 Game { get; } = new Game1();

        public GameFixture()
        {
            Game.RunOneFrame();
        }

        /// <summary>A square texture from the running game's device; its width sets radius and mass.</summary>
        public Texture2D Texture(int width)
        {
            if (!textures.TryGetValue(width, out Texture2D texture))
                textures[width] = texture = new Texture2D(Game.GraphicsDevice, width, width);
            return texture;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}

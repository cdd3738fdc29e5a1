/*
 * Checks that after the fixture's first frame the window is titled World 2 and the media player is
 * playing the title song. Every other test shares that same game.
 */
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace world2.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture fixture;

        public StartTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FirstFrameShowsTheTitleScreenWithItsSong()
        {
            Assert.Equal("World 2", fixture.Game.Window.Title);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("reEntry(introSong)", MediaPlayer.Queue.ActiveSong.Name);
        }
    }
}

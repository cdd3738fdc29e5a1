/*
 * Lists the screens the game can show, from title and instructions through gameplay to a bad or
 * good ending.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace world2 {
    enum State {
        TITLE_SCREEN,
        INSTRUCTIONS_SCREEN,
        GAMEPLAY,
        GAMEOVER_BAD,
        GAMEOVER_GOOD
    }
}

/*
 * Game kinds; NO_GAME is zero, the value an unset field holds.
 */
using UnityEngine;

public enum GameType
{
    NO_GAME,
    NavigationGame,
    RowGame,
    PanoramaGame,
    HooverGame,
    GalleryGame,
    ShelfGame,
    PlanetsGame,
    CardsGame
}

/*
 * Names five game phases as enum values numbered 0 to 4, with PreGameOver placed before GameOver.
 */
namespace SlideCube
{
    public enum GameState
    {
        Prepare,
        Playing,
        Paused,
        PreGameOver,
        GameOver
    }
}

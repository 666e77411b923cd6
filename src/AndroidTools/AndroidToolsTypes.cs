/*
 * Internal states for button quality, with notSet at -1, and first-run progress.
 */
namespace AndroidTools
{
    internal enum ButtonQualityState
    {
        notSet = -1,
        lowQuality = 0,
        hiQuality = 1
    }

    internal enum FirstRunState
    {
        FirstRun = 0,
        FirstRunNotInGame = 1,
        FirstRunDone = 2
    }
}

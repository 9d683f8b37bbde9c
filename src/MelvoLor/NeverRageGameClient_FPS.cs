/*
 * Client frame rate choices; SixtyFPS is 0 and therefore the default.
 */
namespace MelvoLor {
    public enum NeverRageGameClient_FPS {
        SixtyFPS,
        ThirtyFPS
    }
}

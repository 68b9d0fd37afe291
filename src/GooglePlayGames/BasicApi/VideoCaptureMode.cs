/*
 * Video capture modes: Unknown is -1, then File 0 and Stream 1.
 */
namespace GooglePlayGames.BasicApi
{
    public enum VideoCaptureMode
    {
        Unknown = -1,
        File,
        Stream
    }
}

// Stand-in for Unity's Application: always playing, on a Windows player; LoadLevel switches scene at the end of the frame.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Player.ms_iLevelToLoad = index;
    }
}

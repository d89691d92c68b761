// Stand-in for Unity's UnityEngine.Debug: the game engine that hosts this part is not on this machine.
namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }
}

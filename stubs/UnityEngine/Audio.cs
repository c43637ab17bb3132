// Stand-in for the Unity engine's audio namespace, which exitgame.cs and gemsc.cs name: one of its types, playing nothing.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

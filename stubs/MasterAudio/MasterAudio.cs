// Stand-in for Master Audio (Dark Tonic's sound manager): no audio device, so playing a sound logs its name.
using UnityEngine;

public static class MasterAudio
{
    public static void PlaySound(string sType)
    {
        Debug.Log("MasterAudio: " + sType);
    }
}

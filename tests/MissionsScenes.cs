using UnityEngine;

/// <summary>
/// What the scenes held for the missions: the game scene's recorder with the free-drive stunt reader.
/// </summary>
public static class MissionsScenes
{
    /// <summary>
    /// The free-drive part of the game scene for the missions: the recorder, the stunt reader and
    /// the car's stunt detector, started.
    /// </summary>
    public static AIMStuntDetect BuildRecorder()
    {
        GameObject go = new GameObject("MissionRecorder");
        go.AddComponent<MissionRecorder>();
        go.AddComponent<StuntReaderFreeMode>();
        AIMStuntDetect detect = go.AddComponent<AIMStuntDetect>();
        Engine.Frame();
        return detect;
    }
}

using UnityEngine;

/// <summary>
/// Radar finish panel with empty Unity hooks; the results are filled in by GUIPnChallengeFinish.
/// </summary>
public class GUIPnChallengeRadarFinish : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

using UnityEngine;

public class StuntReader : MonoBehaviour {
    protected AIMStuntDetect aimStuntDetect;
    protected MissionRecorder missionRecorder;

    /// <summary>
    /// This flag is static, so every StuntReader subclass shares one challenge state; starting a
    /// challenge on one reader affects all of them.
    /// </summary>
    protected static bool challengeUnderway = false;

    /// <summary>
    /// Initialize makes this reader the one AIMStuntDetect reports to. It needs an AIMStuntDetect
    /// in the scene.
    /// </summary>
    public void Initialize()
    {
        aimStuntDetect = FindObjectOfType<AIMStuntDetect>();
        aimStuntDetect.stuntReader = this;

        missionRecorder = FindObjectOfType<MissionRecorder>();
    }

    public virtual void StartChallenge()
    {
        challengeUnderway = true;
    }

    public virtual void StopChallenge()
    {
        challengeUnderway = false;
    }

    // Métodos virtuales que cada clase debe implementar

    /// <summary>
    /// Envía información para mostrar la nueva puntuación al que está jugando asíncronamente (comunicación con la GUI)
    /// </summary>
    public virtual void RegisterStun(StunType stun, float quantity)
    {
        
    }

    /// <summary>
    /// Registra la puntuación obtenida durante un tiempo suficiente (resgitro delas misiones)
    /// </summary>
    public virtual void RecordStun(StunType stun, float quantity)
    {
       
    }
}

using UnityEngine;

public class ResetScene : MonoBehaviour {
    public delegate void ResetGameCallBack();
    public static ResetGameCallBack OnResetGame;

    /// <summary>
    /// Fires on every enable, including when the object is enabled again, so listeners may run more
    /// than once.
    /// </summary>
    void OnEnable () {
        // Aviso para que se puedan realizar unas acciones al Recuperar juego
        if (OnResetGame != null)
            OnResetGame();
    }
}

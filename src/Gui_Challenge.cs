using UnityEngine;

/// <summary>
/// Clase abstracta para definir el comportamiento de la clase potenciable de gestionar y mostrar la UI de cualquier desafio
/// </summary>
public class Gui_Challenge : MonoBehaviour
{
    public virtual void StartCountDown()
    {

    }

    public virtual void ExitChallenge(bool mustSendQuitAnalitics)
    {

    }

    public virtual void RetryChallenge(bool isFinished)
    {

    }

}

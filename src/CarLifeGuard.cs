using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Simple life guard to move the player car to a safe place when it is caught in multiple collider, trigger or anyway is stuck
/// outside the game limits.
/// It also move the player back to the main scene when needed.
/// 
/// </summary>
public class CarLifeGuard : MonoBehaviour
{

    //Cuando el coche choque contra alguno de los triggers puestos en las esquinas se lo llevará al punto de inicio inmediatamente.

    // Set from the first collider that enters until the loading screen's wait ends, so the other
    // colliders of the same car do not load it again.
    bool resetting;

    public CarLifeGuard()
    {
    }
    /// <summary>
    /// Any collider entering this trigger, unless a reset is under way, moves the selected car to
    /// the last interaction point; the collider itself is not checked.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (resetting)
            return;
        resetting = true;

        //Y además se recicla el antiguo código para que cuando contacte con el trigger detrás de la montaña lo envíe de vuelta a la escena principal cargándola y descargando esta escena.

        //Para ello primero hay que mover al coche nuevamente al punto de inicio.
        Transform TransformCarSelected = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        TransformCarSelected.position = Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position;
        TransformCarSelected.rotation = Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation;

        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetCameraPosition();

        // The loading scene is added on top of the current one, and the coroutine below waits
        // behind it.
        SceneManager.LoadScene("LoadingScene", LoadSceneMode.Additive);
        StartCoroutine(UnloadLoadingScene());
    }

    IEnumerator UnloadLoadingScene()
    {
        //Por medio de la siguiente función se esperan dos segundos para que la carga en background pase sin que se note realmente y quie
        //por otro lado de cabida a tiempo para pasar cualquier música que sea necesaria.
        //Además, el hecho que se haga un solo trigger en lugar de varios tiene más sentido ya que en el hecho de que debe volver al juego el coche debe estar siempre la escena, no podemos partir en trozos
        //y tenerlo tiempo-real / dinámicamente cargado puesto que existen varios sitios para enviar al coche y varios sitios para estar nosotros por lo que se optimizan recursos.
        yield return new WaitForSeconds(2f);
        resetting = false;
        // After 2 seconds, ManagerScenes is told loading has finished. The loading scene is not
        // unloaded in this class.
        Singleton<ManagerScenes>.instance.LaunchOnFinishedLoading();
    }
}

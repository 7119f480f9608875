using UnityEngine;

using UnityEngine.SceneManagement;

/// <summary>
/// Loads every listed scene additively, in list order, when this object wakes.
/// </summary>
public class TEMP_cargadoraditivo : MonoBehaviour {

	//Array de escenas aditivas a cargar, se carga despues del coche
	public string[] EscenasAditivas;
	
	void Awake ()
	{
		Logger.Log ("Actualizar cargado de escenas aditivas para que salga panel de loading. Actualmente si se integra el coche no se instancia donde debe, se cae al vacio", Color.red);

		//cargamos las escenas aditivas
		for (int i = 0,j = EscenasAditivas.Length; i < j; i++) {
			// Synchronous additive loads finish in the next frame, not within Awake.
			SceneManager.LoadScene (EscenasAditivas[i],LoadSceneMode.Additive);
		}		
	}
}

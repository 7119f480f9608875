using UnityEngine;

/// <summary>
/// Notifications row. Turning them on is immediate; turning them off goes through a confirmation
/// panel.
/// </summary>
public class GUIWdEnableNotificationButton : MonoBehaviour
{
	
	//====================================================
	//Constantes, Variables Unity, Variables
	//====================================================
	public UIWidget wdToogleOff; //Boton ON desactivado
	public UIWidget wdToggleOn;	//Boton ON activado
	
	public UIPanel pnDisableNotifications; //Panel confirmacion desactivar notificaciones

	public UILabel lbText; //On Off
	
	private GUIWdToogleState toogleState;


	private void Awake()
	{
		toogleState = GetComponent<GUIWdToogleState>();
	}

	private void OnEnable()
	{
		Localization.onLocalize += Refresh;
		Refresh();
	}

	private void OnDisable()
	{
		Localization.onLocalize -= Refresh;
	}

	//====================================================
	//Metodos
	//====================================================
	//Llamado al pulsar el boton Notificaciones
	public void NotificationClick()
	{		

		// This branch only opens the confirmation. The setting changes only when the panel calls
		// DisableNotifications.
		if(Singleton<ManagerPlayerSettigns>.instance.enabledNotifications)
		{
			//Si estan habilitadas preguntar al usuario si de verdad quiere cambiarlo
			NGUITools.SetActive(pnDisableNotifications.gameObject, true);
		}
		else
		{	//Si estan desabilitadas
            //habilitarlas
			Singleton<ManagerPlayerSettigns>.instance.enabledNotifications = true;
			RefreshGUINotificationsToggle(Singleton<ManagerPlayerSettigns>.instance.enabledNotifications);
		}
	}

	//Llamado al desactivar definitivamente las notificaciones
	public void DisableNotifications()
	{
		Singleton<ManagerPlayerSettigns>.instance.enabledNotifications = false;	
		RefreshGUINotificationsToggle(Singleton<ManagerPlayerSettigns>.instance.enabledNotifications);
	}
	
	//Actualiza la interfaz GUI segun el estado de las notificaciones
	private void RefreshGUINotificationsToggle(bool enabled)
	{		        
		// The on and off widgets are always set as opposites, so exactly one of them shows.
		NGUITools.SetActive(wdToggleOn.gameObject, enabled);
		NGUITools.SetActive(wdToogleOff.gameObject, !enabled);
		 
		// Needs the GUIWdToogleState fetched in Awake on this same object.
		toogleState.Activate(enabled);

		lbText.text = !enabled ? Localization.Get("OFF") : Localization.Get("ON");
	}

	private void Refresh()
	{		        
		RefreshGUINotificationsToggle(Singleton<ManagerPlayerSettigns>.instance.enabledNotifications);
	}
}

/*
 * Colours and titles a photo entry card from a PhotoInfo: UpdateInfo shows either the completed or
 * the not-completed marker, then paints the title frame, play button and camera icon with one of
 * two palettes read from GUIUtils. Every widget in both arrays gets the same colour, so an empty
 * array just changes nothing.
 */
using UnityEngine;

public class GUIWdPhotoEntryInfo : MonoBehaviour
{
	#region widgets
	
	[Header("Marco superior")]
	public UISprite spTitle;
	public UISprite spTitleBar;
	public UILabel lbTitle;
	[Header("Recuadro del boton")]
	public UISprite spButtonPlay;
	public UISprite[] spButtonPlayDark;
	public UISprite spButtonPlayBar;
	public UILabel[] buttonIcons;
	
	[Header("Cuadro del icono de la camara")]
	public UILabel icCamera;
	public UILabel icCompleted;
	public UIWidget icNotCompleted;

	#endregion
	
	#region public methods
	
	public void UpdateInfo(PhotoInfo photoInfo) {
		// Exactly one of the two markers stays active, since both read the same flag with opposite
		// values.
		NGUITools.SetActive(icCompleted.gameObject, photoInfo.completed);
		NGUITools.SetActive(icNotCompleted.gameObject, !photoInfo.completed);
		
		// Daily missions get the special-photo title and a light green palette with dark title
		// text; both branches set the same widgets, so no colour from a previous call is left
		// behind.
		if (photoInfo.isDailyMission) {
			lbTitle.text = Localization.Get("general_special_photo");
			spTitle.color = Singleton<GUIUtils>.instance.Blanco;
			spTitleBar.color = Singleton<GUIUtils>.instance.GrisClaroTickets;
			lbTitle.color = Singleton<GUIUtils>.instance.Negro;
			
			spButtonPlay.color = Singleton<GUIUtils>.instance.VerdeAguaMuyClaro;
			foreach(UISprite spDark in spButtonPlayDark) {
				spDark.color = Singleton<GUIUtils>.instance.VerdeAguaClaro;
			}
			spButtonPlayBar.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
			foreach(UILabel lbBtnIcon in buttonIcons) {
				lbBtnIcon.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
			}
			icCamera.color = Singleton<GUIUtils>.instance.VerdeAguaMuyClaro;
		}
		else {
			// Ordinary photos use the red title frame with white text and neutral greys on the
			// button.
			lbTitle.text = Localization.Get("general_photo");
			spTitle.color = Singleton<GUIUtils>.instance.RojoPrincipal;
			spTitleBar.color = Singleton<GUIUtils>.instance.RojoReborde;
			lbTitle.color = Singleton<GUIUtils>.instance.Blanco;
			
			spButtonPlay.color = Singleton<GUIUtils>.instance.Blanco;
			foreach(UISprite spDark in spButtonPlayDark) {
				spDark.color = Singleton<GUIUtils>.instance.GrisClaroTickets;
			}
			spButtonPlayBar.color = Singleton<GUIUtils>.instance.GrisOscuro;
			foreach(UILabel lbBtnIcon in buttonIcons) {
				lbBtnIcon.color = Singleton<GUIUtils>.instance.Negro;
			}
			icCamera.color = Singleton<GUIUtils>.instance.GrisOscuro;
		}
	}
	
	#endregion
}

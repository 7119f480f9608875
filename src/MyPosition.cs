/*
 * Makes the player's own map blip follow either the selected car or a fixed POI position, and
 * blinks its icon and background.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyPosition : MonoBehaviour
{
	public BlipsControllerMap blipsMapController;

	private BlipInfo myBlipInfoPosition;

	[Header("GUIReferences")]
	public Text icon;

	public Text background;

	private Color colorIcon;

	private Color colorBackground;

	private Blip1 myBlip;

	private void Awake()
	{
	}

	public void Init()
	{
		this.myBlip = base.GetComponent<Blip1>();
		this.colorIcon = this.icon.color;
		this.colorBackground = this.background.color;
		POIInfo poiInfo = Singleton<ManagerCarLoader>.instance.currentPOIInfo;
		// Without a current POI or a blips controller, the blip tracks the car transform.
		// Otherwise it gets no target and copies the POI blip's position.
		if (poiInfo == null || this.blipsMapController == null)
		{
			this.myBlip.target = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
		}
		else
		{
			this.myBlipInfoPosition = this.blipsMapController.GetCurrenBlipInfoPosition();
			this.myBlip.target = null;
			this.myBlip.position = this.myBlipInfoPosition.GetComponent<Blip1>().position;
		}
	}

	private void Update()
	{
		Color iconColor = this.icon.color;
		Color backgroundColor = this.background.color;
		// PingPong gives alpha a 2-second cycle, 0 to 1 and back. Example: at 1.5 s, alpha is 0.5.
		iconColor.a = Mathf.Lerp(0f, 1f, Mathf.PingPong(Time.unscaledTime, 1f));
		backgroundColor.a = Mathf.Lerp(0f, 1f, Mathf.PingPong(Time.unscaledTime, 1f));
		this.icon.color = iconColor;
		this.background.color = backgroundColor;
	}
}

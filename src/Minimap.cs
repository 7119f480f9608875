/*
 * Draws a map UI around a world-space target transform, and lets the player pan and zoom it with
 * EasyTouch gestures. TransformPosition and TransformRotation turn world positions and yaw into
 * map coordinates. They use the target's axes, which LateUpdate rebuilds each frame, and zoomLevel
 * as the scale. Swipes move the target on the world X/Z plane, and pinches change zoomLevel
 * through UpdateZoom. Edge flags, computed from the world corners of the map texture and the
 * bounds, stop panning past the edges. While pinching out, LateUpdate slides the target toward the
 * point captured by the first pinch-out event. Gesture handlers are hooked up only when isMinimap
 * is false, and an open top-bar element blocks them.
 */
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;

public class Minimap : MonoBehaviour
{
	public Transform target;

	private float targetVel;

	/// <summary>
	/// World-to-map scale. World offsets from the target are multiplied by it, and UpdateZoom keeps
	/// it between minZoom and maxZoom.
	/// </summary>
	public float zoomLevel;

	private float xDistance;

	private float yDistance;

	private RectTransform myRectTransform;

	public RectTransform mapTextureRectTransform;

	private float currentZoomVelocity;

	/// <summary>
	/// +1 while pinching out, -1 while pinching in, 0 otherwise. UpdateZoom multiplies the zoom
	/// speed by it.
	/// </summary>
	public float zoomDir;

	public Blip1 focusedPoint;

	/// <summary>
	/// False marks the full, interactive map: only then are the gesture handlers subscribed and
	/// guiPnMapController initialised.
	/// </summary>
	public bool isMinimap;

	private Vector3 lastTargetPosition;

	/// <summary>
	/// Scaled by zoomLevel in UpdateZoom. Its world corners are compared with the map texture's to
	/// set the edge flags; when it is unassigned, the compared corners stay at Vector3.zero.
	/// </summary>
	public RectTransform bounds;

	public RectTransform minimapBounds;

	public Blip1 mapBlip;

	[Tooltip("Zoom a partir del cual empezara a reducirse el icono")]
	public float srcZoom;

	[Tooltip("Zoom a partir del cual ya no se verá el icono")]
	public float dstZoom;

	public Camera canvasCamera;

	public RectTransform mapTexture;

	public GUIPnMapController guiPnMapController;

	private Vector3 dirTarget = Vector3.zero;

	private Vector2 lastFocusedPointPosition = Vector2.zero;

	private Vector3 targetDst = Vector3.zero;

	/// <summary>
	/// Map-space images of the world X and Z axes. LateUpdate rebuilds them from the target's right
	/// and forward vectors, so map contents turn with the target's yaw.
	/// </summary>
	private Vector2 xRotation = Vector2.right;

	private Vector2 yRotation = Vector2.up;

	/// <summary>
	/// Clamp radius for MoveInside. OnEnable replaces it with half the minimapBounds width when
	/// that rect is set.
	/// </summary>
	private float radius = 128f;

	private Vector3 newPositionZoom = Vector3.zero;

	private Vector3 currentPositionZoom = Vector3.zero;

	private Vector3 zoomFocusedDir = Vector3.zero;

	private Vector2 focusedPositionOnMaxZoomLevel = Vector2.zero;

	/// <summary>
	/// Captured on the first pinch-out event: where the target should sit once zoom reaches
	/// maxZoom, where it started, and the zoom at that moment. LateUpdate interpolates between
	/// these while zooming in.
	/// </summary>
	private Vector3 targetPositionOnMaxZoomLevel = Vector3.zero;

	private Vector3 targetSrcPosition = Vector3.zero;

	private float zoomLevelSrc = 1f;

	/// <summary>
	/// Edge flags set by LateUpdate and CheckBounds. On_Swipe drops movement toward an edge whose
	/// flag is set.
	/// </summary>
	private bool top;

	private bool bottom;

	private bool right;

	private bool left;

	/// <summary>
	/// Set once a pinch-out has captured its focus point. Pinch-in and pinch end clear it, so the
	/// next pinch-out captures a new point.
	/// </summary>
	private bool targetRepositionedOnZoom;

	/// <summary>
	/// Mirrors the top bar's open state. While true, every gesture handler returns at once.
	/// </summary>
	private bool lockMap;

	[HideInInspector]
	public float clickThreashold = 0.8f;

	private Vector2 zoomedPointInRectCoordinates = Vector2.zero;

	private Vector2 screenBorderOffset = Vector2.zero;

	private Vector2 velocity = Vector2.zero;

	private Vector3 velocity3D = Vector3.zero;

	public float touchStartTime
	{
		get;
		set;
	}

	public bool swipeBeforPointerUp
	{
		get;
		set;
	}

	public float scrollVelocity
	{
		get;
		set;
	}

	public bool isZooming
	{
		get;
		set;
	}

	public bool zoomingIn
	{
		get;
		set;
	}

	public float zoomVelocity = 10f;

	public float minZoom = 1f;

	public float maxZoom = 3f;

	public float maxScrollVelocity = 20f;

	public float minScrollVelocity = 5f;

	[Tooltip("Escala maxima a la que estará el blip cuando el zoom se encuentre al mínimo")]
	public float maxScale = 2f;

	private Vector3 offset = Vector3.zero;

	private Vector2 lastPosition = Vector2.zero;

	private void OnEnable()
	{
		GUIWdTopBar.OnTopBarElementOpen += new GUIWdTopBar.TopBarElementOpenCalBack(this.OnTopBarElementOpen);

		if (this.minimapBounds != null)
		{
			this.radius = this.minimapBounds.rect.width / 2f;
		}

		this.touchStartTime = 0f;

		// A back-button action is registered only when the last additive scene is the map. It
		// leaves through the radar path when the map was opened from the radar.
		if (Singleton<ManagerScenes>.instance.GetLastAditiveScene() != null && Singleton<ManagerScenes>.instance.GetLastAditiveScene().sceneType == AdvScene.MAP)
		{
			if (Singleton<ManagerScenes>.instance.mapFromRadar)
			{
				Singleton<BackButton>.instance.AddAction(new BackButton.BackButtonAction(this.CloseMapFromRadar));
			}
			else
			{
				Singleton<BackButton>.instance.AddAction(new BackButton.BackButtonAction(this.CloseMap));
			}
		}
		this.isZooming = false;
		GUIPnMapController.guiOpened = false;

		if (Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.MAIN_MENU)
		{
			// In the main menu, the first garage POI becomes the current POI, so poisGarageInfo
			// must not be empty there.
			Singleton<ManagerCarLoader>.instance.currentPOIInfo = Singleton<ManagerScenes>.instance.poisMap.poisGarageInfo[0];
		}
		// The target starts at the current POI when there is one. Otherwise it starts at the
		// selected car, and if neither exists it stays where it is.
		if (Singleton<ManagerCarLoader>.instance.currentPOIInfo != null && this.target != null)
		{
			this.target.position = Singleton<ManagerCarLoader>.instance.currentPOIInfo.position;
		}
		else if (this.target != null && Singleton<ManagerCarLoader>.instance.selectedCarTransform != null)
		{
			this.target.position = Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;
		}
		if (!this.isMinimap)
		{
			EasyTouch.On_SwipeStart += new EasyTouch.SwipeStartHandler(this.On_SwipeStart);
			EasyTouch.On_Swipe += new EasyTouch.SwipeHandler(this.On_Swipe);
			EasyTouch.On_SwipeEnd += new EasyTouch.SwipeEndHandler(this.On_SwipeEnd);
			EasyTouch.On_PinchIn += new EasyTouch.PinchInHandler(this.On_PinchIn);
			EasyTouch.On_PinchOut += new EasyTouch.PinchOutHandler(this.On_PinchOut);
			EasyTouch.On_PinchEnd += new EasyTouch.PinchEndHandler(this.On_PinchEnd);
			EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(this.On_TouchStart);
			this.guiPnMapController.Init();
		}
		// Applies the current zoom to the bounds before the first LateUpdate reads its corners.
		this.UpdateBounds();
	}

	private void OnDisable()
	{
		GUIWdTopBar.OnTopBarElementOpen -= new GUIWdTopBar.TopBarElementOpenCalBack(this.OnTopBarElementOpen);
		if (!this.isMinimap)
		{
			EasyTouch.On_SwipeStart -= new EasyTouch.SwipeStartHandler(this.On_SwipeStart);
			EasyTouch.On_Swipe -= new EasyTouch.SwipeHandler(this.On_Swipe);
			EasyTouch.On_SwipeEnd -= new EasyTouch.SwipeEndHandler(this.On_SwipeEnd);
			EasyTouch.On_PinchIn -= new EasyTouch.PinchInHandler(this.On_PinchIn);
			EasyTouch.On_PinchOut -= new EasyTouch.PinchOutHandler(this.On_PinchOut);
			EasyTouch.On_PinchEnd -= new EasyTouch.PinchEndHandler(this.On_PinchEnd);
			EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(this.On_TouchStart);
		}
		// Removes both back-button actions, since OnEnable may have added either one.
		Singleton<BackButton>.instance.RemoveAction(new BackButton.BackButtonAction(this.CloseMapFromRadar));
		Singleton<BackButton>.instance.RemoveAction(new BackButton.BackButtonAction(this.CloseMap));
	}

	private void Awake()
	{
		this.myRectTransform = base.GetComponent<RectTransform>();
	}

	private void OnTopBarElementOpen(bool isOpen)
	{
		this.lockMap = isOpen;
	}

	public void CloseMapFromRadar()
	{
		Singleton<ManagerScenes>.instance.mapFromRadar = false;
		if (Scene2GameLogic.instance)
		{
			Scene2GameLogic.instance.EndPause();
		}
		Singleton<ManagerScenes>.instance.UnloadLastSceneAditive();
	}

	private void CloseMap()
	{
		Singleton<ManagerScenes>.instance.UnloadLastSceneAditive();
	}

	/// <summary>
	/// Projects the world X/Z offset from the target onto the map axes and scales it. Example: with
	/// the target at the origin and unrotated, (10,0,5) at zoom 2 maps to (20,10).
	/// </summary>
	public Vector2 TransformPosition(Vector3 position, bool absolute = false, bool isMap = false)
	{
		Vector3 delta = position - this.target.position;
		Vector2 result = delta.x * this.xRotation;
		result += delta.z * this.yRotation;
		result *= this.zoomLevel;
		return result;
	}

	private void UpdateZoom()
	{
		if (!GUIPnMapController.guiOpened)
		{
			// Zoom speed is per second of unscaled time, so it still changes when Time.timeScale
			// is zero. Example: a speed of 0.5 at dt 0.02 adds 0.01 per frame.
			this.zoomLevel += this.zoomDir * this.currentZoomVelocity * Time.unscaledDeltaTime;
			this.zoomLevel = Mathf.Clamp(this.zoomLevel, this.minZoom, this.maxZoom);
			this.UpdateBounds();
		}
	}

	public void SaveTargetPosition()
	{
		this.lastTargetPosition = this.target.position;
	}

	/// <summary>
	/// The result is a Z-only rotation for UI elements. Example: target yaw 90 and object yaw 30
	/// give 60.
	/// </summary>
	public Vector3 TransformRotation(Vector3 rotation)
	{
		return new Vector3(0f, 0f, this.target.eulerAngles.y - rotation.y);
	}

	/// <summary>
	/// Keeps a map point inside the circle of the given radius. Example: (200,0) with radius 128
	/// becomes (128,0).
	/// </summary>
	public Vector2 MoveInside(Vector2 point)
	{
		return Vector2.ClampMagnitude(point, this.radius);
	}

	/// <summary>
	/// Raycasts the UI at a screen point and converts the first hit's screen position into this
	/// rect's local space. When nothing is hit, it returns Vector2.zero.
	/// </summary>
	private Vector2 GetLocalPositionInMap(Vector2 screenCoordinates)
	{
		PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
		pointerEventData.position = screenCoordinates;
		List<RaycastResult> raycastResults = new List<RaycastResult>();
		EventSystem.current.RaycastAll(pointerEventData, raycastResults);
		Vector2 localPosition = Vector2.zero;
		if (raycastResults.Count > 0)
		{
			Vector2 screenPosition = raycastResults[0].screenPosition;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(this.myRectTransform, screenPosition, this.canvasCamera, out localPosition);
		}
		return localPosition;
	}

	private void LateUpdate()
	{
		this.xRotation = new Vector2(this.target.right.x, -this.target.right.z);
		this.yRotation = new Vector2(-this.target.forward.x, this.target.forward.z);
		Vector3[] mapCorners = new Vector3[4];
		this.mapTextureRectTransform.GetWorldCorners(mapCorners);
		Vector3[] boundsCorners = new Vector3[4];
		if (this.bounds)
		{
			this.bounds.GetWorldCorners(boundsCorners);
		}
		// Corners run bottom-left, top-left, top-right, bottom-right. For example, left is true
		// when the map's right edge lies left of the bounds' left edge.
		this.left = (mapCorners[3].x < boundsCorners[1].x);
		this.right = (mapCorners[0].x > boundsCorners[2].x);
		this.bottom = (mapCorners[2].y < boundsCorners[0].y);
		this.top = (mapCorners[3].y > boundsCorners[1].y);
		// Cancels any velocity3D component that points further past an edge already flagged.
		if ((this.left && this.velocity3D.x < 0f) || (this.right && this.velocity3D.x > 0f))
		{
			this.velocity3D.x = 0f;
		}
		if ((this.top && this.velocity3D.z > 0f) || (this.bottom && this.velocity3D.z < 0f))
		{
			this.velocity3D.z = 0f;
		}
		// t is how far zoomLevel has gone from zoomLevelSrc toward maxZoom. Example: with src 1,
		// max 3 and zoom 2, the target sits halfway. When src equals max, InverseLerp gives 0 and
		// the target stays at its start.
		if (this.zoomingIn)
		{
			float t = Mathf.InverseLerp(this.zoomLevelSrc, this.maxZoom, this.zoomLevel);
			this.target.position = Vector3.Lerp(this.targetSrcPosition, this.targetPositionOnMaxZoomLevel, t);
		}
	}

	private void UpdateBounds()
	{
		if (this.bounds)
		{
			// Scales the bounds rect with the zoom, so the edge tests see bounds that grow with
			// the map.
			this.bounds.localScale = new Vector3(this.zoomLevel, this.zoomLevel, 1f);
		}
	}

	/// <summary>
	/// The same edge test as LateUpdate. On_Swipe runs it just before moving, so the flags match
	/// the current corner positions.
	/// </summary>
	private void CheckBounds()
	{
		Vector3[] mapCorners = new Vector3[4];
		this.mapTextureRectTransform.GetWorldCorners(mapCorners);
		Vector3[] boundsCorners = new Vector3[4];
		if (this.bounds)
		{
			this.bounds.GetWorldCorners(boundsCorners);
		}
		this.left = (mapCorners[3].x < boundsCorners[1].x);
		this.right = (mapCorners[0].x > boundsCorners[2].x);
		this.bottom = (mapCorners[2].y < boundsCorners[0].y);
		this.top = (mapCorners[3].y > boundsCorners[1].y);
	}

	private void On_SwipeStart(Gesture gesture)
	{
	}

	private void On_Swipe(Gesture gesture)
	{
		if (this.lockMap)
		{
			return;
		}
		if (!this.isZooming && !GUIPnMapController.guiOpened)
		{
			this.CheckBounds();
			// Turns the pixel delta into a fraction of the screen, then into map-texture units,
			// damped by 0.7 horizontally and 0.95 vertically. Example: 108 px on a 1080-wide
			// screen with a 2048-wide texture gives 143.36.
			float axisDeltaX = gesture.deltaPosition.x / (float)Screen.width;
			float deltaX = axisDeltaX * this.mapTexture.rect.width * 0.7f;
			float deltaY = gesture.deltaPosition.y / (float)Screen.height * this.mapTexture.rect.height * 0.95f;
			// Moves under 2 units on both axes are ignored.
			if (Mathf.Abs(deltaX) < 2f && Mathf.Abs(deltaY) < 2f)
			{
				return;
			}
			// Dividing by zoomLevel keeps the map sliding by the same screen amount at any zoom.
			// Example: 143.36 at zoom 2 moves the target 71.68.
			this.offset.x = deltaX / this.zoomLevel;
			this.offset.z = deltaY / this.zoomLevel;
			if ((deltaX < 0f && this.left) || (deltaX > 0f && this.right))
			{
				this.offset.x = 0f;
			}
			if ((deltaY < 0f && this.bottom) || (deltaY > 0f && this.top))
			{
				this.offset.z = 0f;
			}
			this.target.position += this.offset;
			// A move over 10 units on either axis clears swipeBeforPointerUp and skips the zoomDir
			// reset below. A move between 2 and 10 units sets the flag.
			if (Mathf.Abs(deltaX) > 10f || Mathf.Abs(deltaY) > 10f)
			{
				this.swipeBeforPointerUp = false;
				return;
			}
			else
			{
				this.swipeBeforPointerUp = true;
			}
		}
		// Runs when zooming, when the GUI is open, or after a small move.
		if (gesture.swipe == EasyTouch.SwipeDirection.Other)
		{
			this.zoomDir = 0f;
		}
	}

	private void On_SwipeEnd(Gesture gesture)
	{
		if (this.lockMap)
		{
			return;
		}
		this.swipeBeforPointerUp = false;
	}

	private void On_PinchIn(Gesture gesture)
	{
		if (this.lockMap)
		{
			return;
		}
		// Zooming out discards any captured focus, and clearing zoomingIn stops LateUpdate from
		// steering the target.
		this.targetRepositionedOnZoom = false;
		this.zoomingIn = false;
		this.isZooming = true;
		this.zoomDir = -1f;
		// Pinch distance as a fraction of screen width, times zoomVelocity. Example: 54 px on 1080
		// px times 10 gives 0.5 per second.
		float pinchRatio = gesture.deltaPinch / (float)Screen.width;
		this.currentZoomVelocity = pinchRatio * this.zoomVelocity;
		this.UpdateZoom();
	}

	private void On_PinchOut(Gesture gesture)
	{
		if (this.lockMap)
		{
			return;
		}
		this.isZooming = true;
		this.zoomingIn = true;
		this.zoomDir = 1f;
		float pinchRatio = gesture.deltaPinch / (float)Screen.width;
		this.currentZoomVelocity = pinchRatio * this.zoomVelocity;
		// The first pinch-out only captures the focus and does not change the zoom; later events
		// call UpdateZoom.
		if (!this.targetRepositionedOnZoom)
		{
			Vector2 localPositionInMap = this.GetLocalPositionInMap(gesture.position);
			this.lastFocusedPointPosition = localPositionInMap;
			// Scales the touched point to where it would sit at maxZoom. Example: point (60,30),
			// zoom 1, max 3 gives (180,90), a shift of (120,60). Divided by 3, that moves the
			// target from (100,0,100) to (60,0,80). The Y of this goal position is always 0.
			this.focusedPositionOnMaxZoomLevel = localPositionInMap * (this.maxZoom - this.zoomLevel + 1f);
			Vector2 focusShift = this.focusedPositionOnMaxZoomLevel - localPositionInMap;
			this.targetPositionOnMaxZoomLevel = new Vector3(this.target.position.x - focusShift.x / this.maxZoom, 0f, this.target.position.z - focusShift.y / this.maxZoom);
			this.zoomLevelSrc = this.zoomLevel;
			// Stores the focused blip's offset from the touch point in world units at the current
			// zoom.
			this.focusedPoint.position.x = (this.focusedPoint.transform.localPosition.x - localPositionInMap.x) / this.zoomLevel;
			this.focusedPoint.position.z = (this.focusedPoint.transform.localPosition.y - localPositionInMap.y) / this.zoomLevel;
			this.targetSrcPosition = this.target.position;
			this.targetRepositionedOnZoom = true;
		}
		else
		{
			this.UpdateZoom();
		}
	}

	private void On_PinchEnd(Gesture gesture)
	{
		if (this.lockMap)
		{
			return;
		}
		this.isZooming = false;
		this.zoomingIn = false;
		this.zoomDir = 0f;
		// Resets all pinch state, so the next pinch starts fresh.
		this.focusedPoint.position = Vector3.zero;
		this.targetRepositionedOnZoom = false;
	}

	private void On_TouchStart(Gesture gesture)
	{
		if (this.lockMap)
		{
			return;
		}
		Debug.Log("On touch start!");
		// Stamps scaled game time, unlike the zoom, which uses unscaled time.
		this.touchStartTime = Time.time;
	}
}

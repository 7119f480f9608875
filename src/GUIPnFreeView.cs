/*
 * Switches from the main camera to an orbiting free-view camera and back, and keeps that camera
 * turning toward a target every frame. Initialize and InitializeAndMove both disable the main
 * camera and copy pose and field of view from a given transform. Only InitializeAndMove then
 * glides the camera to a third transform, and only Initialize raises OnFreeViewActive.
 * FinalizeCamera restores the main camera and raises OnFreeViewDisable. The static events let
 * other code react to entering or leaving free view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIPnFreeView : MonoBehaviour
{
	public delegate void FreeViewActiveEvent();
	public static event FreeViewActiveEvent OnFreeViewActive;
	
	public delegate void FreeViewDisableEvent();
	public static event FreeViewDisableEvent OnFreeViewDisable;
	
	public RotateAround freeViewCamera;
	public UIWidget wdFreeViewElements;
	Camera mainCamera;
	UIWidget wdBackbutton;
	public Transform targetToLook;
	public Transform toTransform;
	public Transform cameraOriginTransform;
	public AnimationCurve curve;
	public float speedSmooth = 0.5f;
	public float animationTime = 0.1f;


	void Awake()
	{
		// Caches Camera.main while it is still active; later calls disable it, after which
		// Camera.main would no longer find it.
		mainCamera = Camera.main;
	}

    void OnEnable()
    {
        Singleton<ManagerAds>.instance.HideAdBanner();
    }
	
	public void ActiveFreeView()
	{
		wdFreeViewElements.gameObject.SetActive(true);
	}
	
	public void FinalizeCamera()
	{
		// A CameraTransition on the main camera handles the move back; otherwise the main camera
		// is only re-enabled.
		if(mainCamera.GetComponent<CameraTransition>()) {
			mainCamera.GetComponent<CameraTransition>().MoveBackFreeView(freeViewCamera,cameraOriginTransform);
		} else {
			mainCamera.gameObject.SetActive(true);
		}
		
		if(OnFreeViewDisable != null) {
			OnFreeViewDisable();
		}
		
		freeViewCamera.gameObject.SetActive(false);
	}
	
	public void Initialize(Transform cameraTargetToLook, Transform newTransform)
	{
		if(OnFreeViewActive != null) {
			OnFreeViewActive();
		}
		
		targetToLook = cameraTargetToLook;
		toTransform = newTransform;
		cameraOriginTransform = newTransform;
		mainCamera.gameObject.SetActive(false);
		freeViewCamera.gameObject.SetActive(true);
		freeViewCamera.transform.position = newTransform.position;
		freeViewCamera.transform.rotation = newTransform.rotation;
		freeViewCamera.camera.fieldOfView = mainCamera.fieldOfView;
		freeViewCamera.resetPosition = newTransform.position;
		freeViewCamera.target = targetToLook;

		// Stops any glide from an earlier InitializeAndMove so it cannot keep moving the camera.
		StopAllCoroutines();
	}

    IEnumerator StopTime() {
        yield return new WaitForSecondsRealtime(2);
        Time.timeScale = 0;
    }

	public void InitializeAndMove(Transform cameraTargetToLook, Transform newTransform, Transform positionToMove)
	{
		targetToLook = cameraTargetToLook;
		toTransform = positionToMove;
		cameraOriginTransform = newTransform;

		mainCamera.gameObject.SetActive(false);
		freeViewCamera.gameObject.SetActive(true);
		freeViewCamera.transform.position = newTransform.position;
		freeViewCamera.transform.rotation = newTransform.rotation;
		freeViewCamera.camera.fieldOfView = mainCamera.fieldOfView;
		freeViewCamera.resetPosition = newTransform.position;
		freeViewCamera.target = cameraTargetToLook;

		StopAllCoroutines();
		StartCoroutine(RunAnimationIE());
	}

	/// <summary>
	/// Moves the free camera from its start to toTransform over animationTime seconds, eased by
	/// curve. With animationTime 0.1 and 0.02 s frames, percentage goes 0.2, 0.4, up to about 1,
	/// taking around five frames.
	/// </summary>
	IEnumerator RunAnimationIE()
	{
		float timer = 0;
		float percentage = 0;
		Vector3 posOrigin = freeViewCamera.transform.position;
		while(timer<=animationTime) 
		{
			timer += Time.deltaTime;
			percentage = timer/animationTime;
			
			freeViewCamera.transform.position = Vector3.Lerp(posOrigin, toTransform.position, curve.Evaluate(percentage));
			mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, 60, curve.Evaluate(percentage));
			yield return null;
		}
	}

	void Update()
	{
		// The look speed is fixed at 4, so speedSmooth does not affect it.
		SmoothLook(targetToLook, freeViewCamera.transform, 4);
	}

	void SmoothLook(Transform target, Transform newTransform, float speed)
	{
		if(target != null && newTransform != null)
		{
			var targetRotation = Quaternion.LookRotation(target.position - newTransform.position);
			// Uses unscaled time so turning continues while Time.timeScale is 0. At 4 and 60 fps
			// each frame closes about 6.7% of the remaining angle.
			newTransform.rotation = Quaternion.Slerp (newTransform.rotation, targetRotation, Time.unscaledDeltaTime * speed);
		}
	}
}

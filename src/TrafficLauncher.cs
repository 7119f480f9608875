/*
 * Keeps one traffic spawner attached ahead of the selected car's camera reference in free mode,
 * and detaches it and switches it off in challenge mode. Awake sets the spawner's car count from
 * the quality setting and enables it. OnEnable subscribes to the mode events, and when the scene
 * was entered for a challenge it disables the spawner right away. Enabling also registers this
 * launcher on the selected car's status.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class TrafficLauncher : MonoBehaviour
{
    public TSTrafficSpawner trafficSpawnerLow;
    private Vector3 resetPosition;

    public float zOffsetPositionForSpawner = 40.0f;

    private const int TRAFFIC_AMOUNT_HIGH = 4;
    private const int TRAFFIC_AMOUNT_LOW = 2;

    void Awake()
    {
        Initialize();
    }

    void OnEnable()
    {
        Scene2GameLogic.OnChallengeModeEnter += Scene2GameLogic_OnChallengeModeEnter;
        Scene2GameLogic.OnFreeModeEnter += Scene2GameLogic_OnFreeModeEnter;

        // Awake has already enabled the spawner, so a challenge entry has to undo that here.
        if (Singleton<ManagerScenes>.instance.goToChallenge)
        {
            DisableSpawner();
        }
    }

    void OnDisable()
    {
        Scene2GameLogic.OnChallengeModeEnter -= Scene2GameLogic_OnChallengeModeEnter;
        Scene2GameLogic.OnFreeModeEnter -= Scene2GameLogic_OnFreeModeEnter;
    }
    
    void Scene2GameLogic_OnFreeModeEnter()
    {
        EnableSpawner();
	}

    void Scene2GameLogic_OnChallengeModeEnter()
    {
		DisableSpawner();
    }

    void Initialize()
    {
        // Captured before any reparenting. DisableSpawner applies it after clearing the parent, so
        // there it acts as a world position.
        resetPosition = trafficSpawnerLow.unusedCarsPosition;

        trafficSpawnerLow.amount = Singleton<ManagerPlayerSettigns>.instance.numeroCochesTrafico;

        // LOW quality gives 2 cars and any other quality gives 4. Both the per-spawn amount and
        // the total are set to the same count.
        if (Singleton<ManagerPlayerSettigns>.instance.quality == Quality.LOW)
        {
            trafficSpawnerLow.amount = TRAFFIC_AMOUNT_LOW;
            trafficSpawnerLow.totalAmountOfCars = TRAFFIC_AMOUNT_LOW; 
            EnableSpawner();
        }
        else
        {
            trafficSpawnerLow.amount = TRAFFIC_AMOUNT_HIGH;
            trafficSpawnerLow.totalAmountOfCars = TRAFFIC_AMOUNT_HIGH;  
            EnableSpawner();
        }
    }

    public void DisableSpawner()
    {
        if (trafficSpawnerLow != null)
        {
            // The parent is cleared first so that the following local values are in world space.
            trafficSpawnerLow.transform.parent = null;
            trafficSpawnerLow.transform.localPosition = resetPosition;
            trafficSpawnerLow.transform.localScale = Vector3.one;
            trafficSpawnerLow.transform.localEulerAngles = Vector3.zero;

            // Deactivation waits one second. EnableSpawner cancels a pending deactivation, so free
            // mode re-entered within that second keeps the spawner on.
            StartCoroutine(DisableSpawnerCoroutine(1.0f, false));
        }
    }

    public void EnableSpawner()
    {
        if (trafficSpawnerLow != null)
        {
            StopAllCoroutines();
            Singleton<ManagerCarLoader>.instance.selectedCarStatus.trafficLauncher = this;
            trafficSpawnerLow.enabled = true;
            trafficSpawnerLow.transform.gameObject.SetActive(true);

            Transform parentRef = Singleton<ManagerCarLoader>.instance.selectedCarStatus.cameraReference.transform;
            trafficSpawnerLow.transform.parent = parentRef;
            // Places the spawner zOffsetPositionForSpawner units (40 by default) along the
            // parent's forward axis. Scale and rotation are reset, so it follows the parent's
            // orientation.
            trafficSpawnerLow.transform.localPosition = new Vector3(0, 0, zOffsetPositionForSpawner);
            trafficSpawnerLow.transform.localScale = Vector3.one;
            trafficSpawnerLow.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Works like EnableSpawner with a caller-supplied parent, but it neither cancels a pending
    /// deactivation nor registers this launcher. A DisableSpawner call in the last second can still
    /// switch the spawner off afterwards.
    /// </summary>
    public void RepositionSpawner(Transform parent)
    {
        if (trafficSpawnerLow != null)
        {
            trafficSpawnerLow.enabled = true;
            trafficSpawnerLow.transform.gameObject.SetActive(true);

            trafficSpawnerLow.transform.parent = parent;
            trafficSpawnerLow.transform.localPosition = new Vector3(0, 0, zOffsetPositionForSpawner);
            trafficSpawnerLow.transform.localScale = Vector3.one;
            trafficSpawnerLow.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so while the time scale is zero the deactivation does not
    /// happen.
    /// </summary>
    IEnumerator DisableSpawnerCoroutine(float seconds, bool active)
    {
        yield return new WaitForSeconds(seconds);
        trafficSpawnerLow.gameObject.SetActive(active);
    }
}

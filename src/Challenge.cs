/*
 * Drives one challenge's lifecycle on the player's selected car. InitializeChallenge stores the
 * ChallengeInfo, clears and disables the mobile input getter, and loads the optional circuit and
 * props scenes additively. CountDownInProgress and RepositionAndLockCar then place the car on
 * startPoint at rest. RetryChallenge unloads the additive scenes, including the challenge scene,
 * and asks ChallengeEntryPointController to load it again. ExitChallenge clears the scene
 * manager's challenge state, unlocks the car and unloads the same scenes. All car access goes
 * through the ManagerCarLoader singleton, so that manager must already hold the selected car.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Challenge : MonoBehaviour
{
    /// <summary>
    /// Static, so every subscriber hears the completion of any challenge. It is raised only from
    /// OnCompleteChallenge when success is true, and only when there is at least one subscriber.
    /// </summary>
    public static event ChallengeCompletedCallBack OnChallengeCompleted;
    
    /// <summary>
    /// Replaced by the argument of InitializeChallenge. RetryChallenge and ExitChallenge read its
    /// challengeScene, so it must be set before either of them runs.
    /// </summary>
    public ChallengeInfo info;
    /// <summary>
    /// Optional. A null or empty name means no circuit scene is loaded, unloaded or counted by
    /// EsceneToLoad; the props scene name below follows the same rule.
    /// </summary>
    public string circuitAdditiveSceneName;
    public string playablePropsAdditiveSceneName;

    /// <summary>
    /// Target transform that RepositionAndLockCar moves the car to when the countdown ends.
    /// </summary>
    [Header("Start Point")]
    public Transform startPoint;
    public CountDownTimer chronometer;

    /// <summary>
    /// Called when a challenge is initializing
    /// </summary>
    /// <param name="challenge"></param>
    public virtual void OnEnableChallengue(Challenge challenge)
    {
        // Hands this challenge to the scene manager's finished-loading handling, passing it on as
        // the argument.
        Singleton<ManagerScenes>.instance.LaunchOnFinishedLoadingChallenge(challenge);
    }
    /// <summary>
    /// Returns the aditive scenes to be loaded
    /// </summary>
    public int EsceneToLoad
    {
        // Counts the non-empty additive scene names, so the result is 0, 1 or 2. For example, a
        // circuit name with an empty props name gives 1. The challenge scene itself is not
        // counted.
        get
        {
            int scenes = 0;
            if (!string.IsNullOrEmpty(circuitAdditiveSceneName))
                scenes += 1;
            if (!string.IsNullOrEmpty(playablePropsAdditiveSceneName))
                scenes += 1;
            return scenes;
        }
    }
    /// <summary>
    /// Called when the challenge must be initialized before the count down animation
    /// </summary>
    /// <param name="ch_info"></param>
    public virtual void InitializeChallenge(ChallengeInfo ch_info)
    {
        // Clears any held input before the getter is disabled, so no throttle or steering carries
        // over into the countdown.
        VehicleAxesMobileInput vehicle_axis_input = GameObject.FindObjectOfType<VehicleAxesMobileInput>();
        if (vehicle_axis_input)
        {
            vehicle_axis_input.ResetInputs();
        }

        VehicleAxesMobileInput vehicleAxesMobileInput = GameObject.FindObjectOfType<VehicleAxesMobileInput>();
        // With the getter disabled its Update stops, so the player cannot drive until UnLockCar
        // enables it again.
        vehicleAxesMobileInput.enabled = false;

        this.info = ch_info;
        if (!string.IsNullOrEmpty(circuitAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(circuitAdditiveSceneName, AdvScene.CHALLENGE), false);
        }
        if (!string.IsNullOrEmpty(playablePropsAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(playablePropsAdditiveSceneName, AdvScene.CHALLENGE), false);
        }
        // Marks challenge mode in the player-prefs manager. ExitChallenge sets it back to false.
        Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode = true;
    }
    /// <summary>
    /// Unloads the aditive scenes and loads the challenge again
    /// </summary>
    /// <param name="isFinished"></param>
    public virtual void RetryChallenge(bool isFinished)
    {
        VehicleAxesMobileInput vehicle_axis_input = GameObject.FindObjectOfType<VehicleAxesMobileInput>();
        if (vehicle_axis_input)
        {
            vehicle_axis_input.ResetInputs();
        }

        VehicleAxesMobileInput vehicleAxesMobileInput = GameObject.FindObjectOfType<VehicleAxesMobileInput>();
        vehicleAxesMobileInput.enabled = false;

        if (!string.IsNullOrEmpty(circuitAdditiveSceneName))
        {
            // These unloads mirror the loads in InitializeChallenge, using the same names and the
            // CHALLENGE tag.
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(new AditiveScene(circuitAdditiveSceneName, AdvScene.CHALLENGE));
        }
        if (!string.IsNullOrEmpty(playablePropsAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(new AditiveScene(playablePropsAdditiveSceneName, AdvScene.CHALLENGE));
        }
        // Unlike in ExitChallenge, the challenge scene unload is skipped here when info has no
        // scene name.
        if (!string.IsNullOrEmpty(this.info.challengeScene))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(this.info.challengeScene);
        }
        // Loading again goes through the entry-point controller. It subscribes for the
        // loaded-scene callback, which calls InitializeChallenge afresh with the same info.
        ChallengeEntryPointController.instance.LoadChallenge(info);
    }
    /// <summary>
    /// Reset the car position before count down animation
    /// </summary>
    public virtual void RepositionCarOnExitPoint()
    {
        // Puts the car back at the last point the player interacted with and zeroes its movement,
        // so the countdown starts from rest.
        Vector3 newPosition = Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position;
        Quaternion newRotation = Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation;

        Transform playerVehicle = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        playerVehicle.position = newPosition;
        playerVehicle.rotation = newRotation;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetCameraPosition();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.velocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.angularVelocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetCameraPosition();
    }
    /// <summary>
    /// Called when the challenge is going to finish
    /// </summary>
    public virtual void ExitChallengeToGarage()
    {
    }
    /// <summary>
    /// Called when the challenge is finished
    /// </summary>
    /// <param name="mustSendQuitAnalitics"></param>
    public virtual void ExitChallenge(bool mustSendQuitAnalitics)
    {
        // With these cleared, a later enable of ChallengeEntryPointController will not start this
        // challenge again.
        Singleton<ManagerScenes>.instance.goToChallenge = false;
        Singleton<ManagerScenes>.instance.challengeInfo = null;
        Scene2GameLogic.instance.AddAditiveOnChalengeExit();

        VehicleAxesMobileInput vehicle_axis_input = GameObject.FindObjectOfType<VehicleAxesMobileInput>();
        if (vehicle_axis_input)
        {
            vehicle_axis_input.ResetInputs();
        }

        // UnLockCar re-enables the input getter that InitializeChallenge or RetryChallenge
        // disabled.
        UnLockCar();
        // Unloaded here by plain name, whereas RetryChallenge passes an AditiveScene with the
        // CHALLENGE tag.
        Singleton<ManagerScenes>.instance.UnloadSceneAditive(this.info.challengeScene);
        if (!string.IsNullOrEmpty(circuitAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(circuitAdditiveSceneName);
        }
        if (!string.IsNullOrEmpty(playablePropsAdditiveSceneName))
        {
            Singleton<ManagerScenes>.instance.UnloadSceneAditive(playablePropsAdditiveSceneName);
        }

        Scene2GameLogic.instance.EndPause();
        Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode = false;

        // Respawn points are reset on exit, as they are when the countdown ends in
        // RepositionAndLockCar.
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetRespawnPoints();

        VehicleParent vehicleParent = Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference;

        // Sets the emergency brake to zero, so no value left over from the challenge holds the
        // car.
        vehicleParent.SetEbrake(0.0F);
    }
    /// <summary>
    /// Unlocks the vehicle before the challenge.
    /// </summary>
    public virtual void PrepareCarForChallenge()
    {
        UnLockCar();
    }

    public void CountDownInProgress()
    {
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.PrepareToStartChallengeCountDown();
    }
    /// <summary>
    /// Called when the count down ends to reset positions and unlock the vehicle powers
    /// </summary>
    public virtual void RepositionAndLockCar()
    {
        // Unlike RepositionCarOnExitPoint, this uses the challenge's own startPoint. It also
        // clears respawn points and inputs before releasing the rigidbody.
        Transform playerVehicle = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        playerVehicle.position = this.startPoint.position;
        playerVehicle.rotation = this.startPoint.rotation;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetRespawnPoints();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.velocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.angularVelocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetInputs();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.UnlockRigidbody();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetCameraPosition();

    }
    public void LockCar()
    {
        Debug.Log("ESTE METODO ESTA POR VER SI ES UTIL Y ESTA VACIO");
    }
    /// <summary>
    /// Unlock the vehicle powers
    /// </summary>
    public void UnLockCar()
    {
        // Enables the getter on the selected car and also on the first one found in the scene,
        // which is the one that InitializeChallenge disabled.
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<VehicleAxesMobileInput>().enabled = true;
                VehicleAxesMobileInput vehicleAxesMobileInput = GameObject.FindObjectOfType<VehicleAxesMobileInput>();
        vehicleAxesMobileInput.enabled = true;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.UnlockRigidbody();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.PrepareToStartChallenge();
    }
    public void OnCompleteChallenge(bool success)
    {
        // The car is stopped and its inputs cleared whether the challenge succeeded or failed.
        // Only success raises the event.
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.StopRigidbody();
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetInputs();

        // Empties the back button's stack, so back presses from the challenge screens no longer
        // act.
        Singleton<BackButton>.instance.Clear();
        if (success)
        {
            if (OnChallengeCompleted != null)
            {
                OnChallengeCompleted();
            }
        }
    }
}

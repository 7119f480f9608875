/*
 * Binds a slider to one mixer group: enabling loads the saved volume into the slider, and each
 * change writes the value to the group and refreshes the paired mute button.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    public AudioGroup audioGroup;
    AudioGroupController audioGroupController;
    UISlider slider;
    public MuteGroupButton muteGroupButton;

    void OnEnable()
    {
        // Awake runs before OnEnable, so the slider reference is already set here.
        InitializeSlider();
    }

    void Awake()
    {
        audioGroupController = Singleton<ManagerAudio>.instance.GetAudioGroupController(audioGroup);
        slider = GetComponent<UISlider>();
    }

    //Event Called by OnValueChanged
    public void OnValueChange(float value)
    {
        audioGroupController.SetVol(value, true);

        if (muteGroupButton != null)
        {
            muteGroupButton.RefreshSprites();
        }
    }

    void InitializeSlider()
    {
        slider.value = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(Singleton<ManagerAudio>.instance.GetAudioGroupController(audioGroup));
    }
}

/*
 * Mutes one mixer group chosen by the AudioGroup enum and shows whichever of two sprites matches
 * the group's muted state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteGroupButton : MonoBehaviour
{
    public AudioGroup audioGroup;
    AudioGroupController audioGroupController;
    public UISprite mutedSprite;
    public UISprite unmutedSprite;

    void Awake()
    {
        audioGroupController = Singleton<ManagerAudio>.instance.GetAudioGroupController(audioGroup);
    }

    public void SetMute()
    {
        audioGroupController.Mute();

        // Sprites refresh only when both are assigned, since RefreshSprites uses both.
        if ((mutedSprite != null) && (unmutedSprite != null))
        {
            RefreshSprites();
        }
    }

    public void RefreshSprites()
    {
        mutedSprite.gameObject.SetActive(audioGroupController.muted);
        unmutedSprite.gameObject.SetActive(!audioGroupController.muted);
    }
}

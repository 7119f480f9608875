using System.Reflection;
using UnityEngine;

/// <summary>
/// What the scenes held for the missions: the missions panel of the main menu or of the game, and
/// the game scene's recorder with the free-drive stunt reader.
/// </summary>
public static class MissionsScenes
{
    /// <summary>
    /// Adds a T whose empty widget and object references, as the inspector set them, point at
    /// children made for them.
    /// </summary>
    public static T Wire<T>(GameObject go) where T : MonoBehaviour
    {
        T component = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            bool inspector = field.IsPublic || field.IsDefined(typeof(SerializeField));
            if (!inspector || field.GetValue(component) as Object != null || field.FieldType == typeof(MissionSlot))
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(component, Child(go, field.Name));
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
            {
                field.SetValue(component, Child(go, field.Name).AddComponent(field.FieldType));
            }
        }
        return component;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// The missions panel with its three slots, active; the in-game one binds the compact slots.
    /// </summary>
    public static GUIWdMissionsController BuildPanel(bool inGame)
    {
        GameObject panel = new GameObject("pnMissions");
        panel.SetActive(false);
        GUIWdMissionsController controller = panel.AddComponent<GUIWdMissionsController>();
        controller.isInGAME = inGame;
        controller.missionSlots = new GUIWdMissionSlotController[inGame ? 0 : 3];
        controller.missionSlotsGame = new GUIWdMissionSlotControllerGame[inGame ? 3 : 0];
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Child(panel, "wdMissionSlot" + i);
            slot.AddComponent<TweenScale>();
            slot.AddComponent<TweenAlpha>();
            if (inGame)
            {
                controller.missionSlotsGame[i] = Wire<GUIWdMissionSlotControllerGame>(slot);
            }
            else
            {
                controller.missionSlots[i] = Wire<GUIWdMissionSlotController>(slot);
                controller.missionSlots[i].lbRewardAmount.gameObject.AddComponent<TweenScale>();
            }
        }
        panel.SetActive(true);
        return controller;
    }

    /// <summary>
    /// The free-drive part of the game scene for the missions: the recorder, the stunt reader and
    /// the car's stunt detector, started.
    /// </summary>
    public static AIMStuntDetect BuildRecorder()
    {
        GameObject go = new GameObject("MissionRecorder");
        go.AddComponent<MissionRecorder>();
        go.AddComponent<StuntReaderFreeMode>();
        AIMStuntDetect detect = go.AddComponent<AIMStuntDetect>();
        Engine.Frame();
        return detect;
    }
}

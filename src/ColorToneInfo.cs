/*
 * Collects the ColorInfo components under this object into background and has each one load. This
 * happens on enable and whenever AutoLoad raises its signal. Save has each collected entry save.
 */
using UnityEngine;


/// <summary>
/// Informacion de los tonos de una paleta de color.
/// </summary>
public class ColorToneInfo : MonoBehaviour {

    public string nameTone;
    public ColorInfo[] background;

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += this.Load;
        // Loads right away so the tone is filled without waiting for the next AutoLoad signal.
        this.Load();
    }
    void OnDisable()
    {
        // Unsubscribing stops a disabled tone from reloading when the signal fires.
        AutoLoad.OnAutoLoadSignal -= this.Load;
    }

    private void Load()
    {
        // This is collected again on every load, so child ColorInfo objects added or removed since
        // the last load are picked up.
        this.background = base.GetComponentsInChildren<ColorInfo>();
        ColorInfo[] colors = this.background;
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i].Load();
        }
    }
    private void Save()
    {
        ColorInfo[] colors = this.background;
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i].Save();
        }
    }

}

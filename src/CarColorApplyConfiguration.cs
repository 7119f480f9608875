using UnityEngine;

/// <summary>
/// Puts paint materials on a car's body, rims and windows renderers.
/// </summary>
public class CarColorApplyConfiguration : MonoBehaviour
{
    public const string LIGHT_VALUE = "_LightValue";

    public Renderer[] bodyRenderers;
    public Renderer[] rimsRenderers;
    public Renderer[] windowsRenderers;

    public void ChangeBodyTone(ColorInfoMaterial material)
    {
        ChangeTone(bodyRenderers, material);
    }

    public void ChangeRimsTone(ColorInfoMaterial material)
    {
        ChangeTone(rimsRenderers, material);
    }

    public void ChangeWindowsTone(ColorInfoMaterial material)
    {
        ChangeTone(windowsRenderers, material);
    }

    /// <summary>
    /// Sets the light value of the body's materials.
    /// </summary>
    public void ChangeBodyLightValue(float value)
    {
        foreach (Renderer renderer in bodyRenderers)
        {
            renderer.sharedMaterial.SetFloat(LIGHT_VALUE, value);
        }
    }

    private void ChangeTone(Renderer[] renderers, ColorInfoMaterial material)
    {
        foreach (Renderer renderer in renderers)
        {
            renderer.sharedMaterial = material.materialHigh;
        }
    }
}

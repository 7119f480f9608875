using UnityEngine;

/// <summary>
/// One paint colour of a workshop tone. Its name is what a car saves to wear it again.
/// </summary>
public class ColorInfo : MonoBehaviour
{
    public ColorInfoMaterial material = new ColorInfoMaterial();

    /// <summary>
    /// A colour keeps no saved state of its own: the car saves which colours it wears.
    /// </summary>
    public void Load()
    {
    }

    /// <summary>
    /// See Load.
    /// </summary>
    public void Save()
    {
    }
}

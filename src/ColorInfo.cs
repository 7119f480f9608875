using UnityEngine;

/// <summary>
/// One paint colour of a workshop tone.
/// </summary>
public class ColorInfo : MonoBehaviour
{
    public ColorInfoMaterial material = new ColorInfoMaterial();

    public void Load()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void Save()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }
}

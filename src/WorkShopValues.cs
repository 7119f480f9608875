using UnityEngine;
/// <summary>
/// Valores de un paleta de colores de la tientas.
/// </summary>
[System.Serializable]
public class WorkShopValues
{
    /// <summary>
    /// The car part this palette applies to.
    /// </summary>
    public CarPart type;
    public ColorToneInfo[] tone;

    public WorkShopValues(CarPart type)
    {
        this.type = type;
    }
}

using UnityEngine;

/// <summary>
/// Trunk settings for one car level.
/// </summary>
[System.Serializable]
public class CarTrunk
{
    public int id; // El CarInfo.ID al que hace referencia es este id
    /// <summary>
    /// Cooldown, in seconds, before the trunk can fill.
    /// </summary>
    public float time; // En segundos, una vez termine el temporizador, se recogerá el contenido
    /// <summary>
    /// Coin capacity.
    /// </summary>
    public int size; // Cuánto puede contener el maletero (en moneditas)

    public CarTrunk(int id, float time, int size)
    {
        this.id = id;
        this.time = time;
        this.size = size;
    }
}

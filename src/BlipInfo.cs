using UnityEngine;

/// <summary>
/// Map blip of a point of interest, known by the point's id.
/// </summary>
public class BlipInfo : MonoBehaviour
{
	public string id;
}

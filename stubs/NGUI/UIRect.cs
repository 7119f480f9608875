// Stand-in for NGUI's UIRect: the base of widgets and panels, with cached transform and object and an alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject => gameObject;

    public Transform cachedTransform => transform;

    public abstract float alpha { get; set; }
}

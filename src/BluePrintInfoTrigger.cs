/*
 * Turns a blueprint pickup in the scene into a collect call. Entering its trigger reports the info
 * to ManagerBluePrint, hides the body and plays an optional tinted explosion.
 */
using UnityEngine;

public class BluePrintInfoTrigger : MonoBehaviour
{
    [SerializeField] public BluePrintInfo bluePrintInfo;
    public GameObject body;
    public Collider myCollider;
    [Header("Optional"), SerializeField]
    BreakablePropExplode explosionEffect;

    public void Load(BluePrintInfo info)
    {
        bluePrintInfo = info;
    }
    void OnEnable()
    {
        // The collider is only switched off here, so info assigned through Load after enabling
        // does not change it.
        if (!bluePrintInfo.isActive)
        {
            myCollider.enabled = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Singleton<ManagerBluePrint>.instance.PickedBluePrint(bluePrintInfo);
        body.SetActive(false);
        if (explosionEffect)
        {
            foreach (var particleVisualsSetting in explosionEffect.particles)
            {
                particleVisualsSetting.particleColor = Singleton<GUIUtils>.instance.AzulLetrasBluprint;
            }
            explosionEffect.PlayExplosionEffect();
        }
        Destroy(this, 3);
    }
}

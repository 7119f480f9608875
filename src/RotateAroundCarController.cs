/*
 * Each frame, casts a ray downward from 2 units above the selected car against the Soils and Water
 * layers, and sets the orbit camera's lower pitch limit from the result. When ground is found, the
 * limit is 90, otherwise 10. The car comes from ManagerCarLoader in Start and is fetched again in
 * Update whenever the reference is missing.
 */
using UnityEngine;

public class RotateAroundCarController : MonoBehaviour {

    public GameObject car;

    public RotateAround rotateArround;

    private bool hitTest;

    public float maxDistance = 60;


    // Use this for initialization
    void Start () {

        car = ManagerCarLoader.instance.selectedCarTransform.gameObject;
    }

    // Update is called once per frame
    void Update () {

        if (!car)
            {
            // While the car is missing, it is fetched again and the raycast is skipped for that
            // frame.
            car = ManagerCarLoader.instance.selectedCarTransform.gameObject;
            return;
           
        }

        Vector3 _initialPoint = car.transform.position + Vector3.up * 2;
        Vector3 _finalPoint = _initialPoint + Vector3.down * maxDistance;

        RaycastHit _hit;
        // The direction is Vector3.down * maxDistance. Ray stores it normalized, and the
        // maxDistance argument limits the cast to 60 units by default.
        Ray _ray = new Ray(_initialPoint, _finalPoint - _initialPoint);
        Debug.DrawLine(_ray.origin, _finalPoint, Color.green);


        hitTest = Physics.Raycast(_ray, out _hit, maxDistance, LayerMask.GetMask("Soils", "Water"));
        if (hitTest)
        {
            // A minimum angle of 90 to the target's up axis stops the RotateAround camera from
            // looking above level while ground lies below the car.
            rotateArround.minPitchAngle = 90f;
            Logger.Log("There is something in front of the object! ", Logger.CHANNELS.DEBUG_2);
            Logger.Log("There is something in front of the object!: " + _hit.transform.gameObject.name, Logger.CHANNELS.DEBUG_4);
        }
        else
        {
            rotateArround.minPitchAngle = 10f;
            Logger.Log("NOO There is something in front of the object!", Logger.CHANNELS.DEBUG_2);
        }

    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;

        // The gizmo line starts at the car's position rather than 2 units above it, so it is
        // offset from the ray that is actually cast.
        Vector3 _initialPoint = car.transform.position;
        _initialPoint += Vector3.down * maxDistance;

        Gizmos.DrawLine(car.transform.position, _initialPoint);
    }
}

using UnityEngine;

public class RayCastUtil
{

    /// <summary>
    /// Casts a 2D ray upward from the touch point in the NGUI camera's world space; true only when
    /// a collider is hit at the touch point itself.
    /// </summary>
    public static bool isNGUIObjectDetected(Camera NGUICamera)
    {
        Vector3 click = Input.mousePosition;
        Vector3 wp = NGUICamera.ScreenToWorldPoint(click);
        RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.up);
        if (hit.collider != null)
        {
            // Collider2D was hitted by ray forward
            if (Mathf.Abs(hit.point.y - wp.y) < 0.1)
            {
                // hit from down to up
                return true;
            }
        }

        return false;
    }

}

/*
 * Removes its GameObject two seconds of scaled game time after CustomDestroy is called, by running
 * a waiting coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class LoadingDestroyer : MonoBehaviour {

    public void CustomDestroy()
    {
        StartCoroutine(CustomDestroyCorutine());
    }

    IEnumerator CustomDestroyCorutine()
    {
        yield return new WaitForSeconds(2);
        Destroy( this.gameObject );
    }
}

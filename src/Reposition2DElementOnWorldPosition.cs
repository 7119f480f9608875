/*
 * Moves this object to a target's world position; the context-menu entry tests this with
 * testingTranfsorm.
 */
using UnityEngine;

public class Reposition2DElementOnWorldPosition : MonoBehaviour
{
	public Transform testingTranfsorm;
	
	public void Reposition(Transform target)
	{
		this.transform.position = target.position;
	}
	
	[ContextMenu("TestReposition")]
	public void TestReposition()
	{
		this.Reposition(testingTranfsorm);
	}
}

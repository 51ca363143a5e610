/*
 * Runs the dismiss coroutine of any HippoJungle entering this trigger, on this component.
 */
using UnityEngine;

public class HippoDismissTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		HippoJungle hippo = col.GetComponent<HippoJungle>();
		
		if(hippo != null)
		{
			StartCoroutine(hippo.HippoDismiss());
		}
	}
}

/*
 * Tweens this object horizontally to six units past a given x, over two seconds.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour
{
    private IEnumerator MoveTo(float x)
    {
        iTween.MoveTo(gameObject, new Vector3(x + 6.0f, transform.position.y, transform.position.z), 2.0f);
        yield return null;
    }
}

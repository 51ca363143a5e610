/*
 * Trigger that hands its parent object to any collider tagged Coin that enters it.
 */
using UnityEngine;

public class MagneticCoinField : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Coin")
        {
            col.GetComponent<Coin>().EnterMagnetField(transform.parent.gameObject);
        }
    }

    private void Update()
    {
    }
}

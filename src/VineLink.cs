/*
 * Component holding a vine link's number in linkNum.
 */
using UnityEngine;

public class VineLink : MonoBehaviour
{
    public int linkNum;
}

/*
 * Holds a serialized rank label reference and has no behavior of its own.
 */
using UnityEngine;

public class LevelSelectRankPanel : MonoBehaviour {
  [SerializeField] private UILabel m_rankLabel;
}

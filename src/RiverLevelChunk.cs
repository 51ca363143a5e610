/*
 * In the editor, outlines the chunk's extent as a wire box. The box spans the x range between the
 * chunk's left and right markers, is 14 units tall and 1 unit deep, and is centred 2 units above
 * the chunk.
 */
using UnityEngine;

public class RiverLevelChunk : BaseLevelChunk
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.white;

		float width = m_rightMost.position.x - m_leftMost.position.x;
		Vector3 center = new Vector3(m_leftMost.position.x + width/2.0f, transform.position.y + 2.0f, transform.position.z);

		Gizmos.DrawWireCube(center, new Vector3(width, 14f, 1f));
	}
}

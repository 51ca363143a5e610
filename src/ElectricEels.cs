/*
 * Places two eels and stretches an electricity object between them, then switches that object off
 * and on forever. SetData lays out the pair and stores the timings, which the loop reads again on
 * every wait.
 */
using System.Collections;
using UnityEngine;

public class ElectricEels : MonoBehaviour
{
	[SerializeField] private Transform m_eel1;
	[SerializeField] private Transform m_eel2;
	[SerializeField] private GameObject m_electricity;
	[SerializeField] private float m_offTime = 1.0f;
	[SerializeField] private float m_onTime = 2.0f;

	void Start()
	{
		if(m_electricity == null)
		{
			Debug.LogError("Missing reference to electricity in this ElectricEels script.");
			return;
		}

		// If either duration is zero or negative, the electricity stays as it is and never cycles.
		if(m_offTime > 0 && m_onTime > 0)
		{
			StartCoroutine(CycleElectricity());
		}
	}

	IEnumerator CycleElectricity()
	{
		while(true)
		{
			m_electricity.SetActive(false);
			yield return new WaitForSeconds(m_offTime);
			m_electricity.SetActive(true);
			yield return new WaitForSeconds(m_onTime);
		}
	}

	public void SetData(Vector3 eel1Position, Vector3 eel2Position, float onTime, float offTime)
	{
		if(m_eel1 != null)
			m_eel1.localPosition = eel1Position;
		if(m_eel2 != null)
			m_eel2.localPosition = eel2Position;

		if(m_electricity != null)
		{
			Vector3 line = eel1Position - eel2Position;
			m_electricity.transform.localPosition = line / 2.0f + eel2Position;
			// Atan2 gives the line's angle from +x in degrees, and adding 90 turns the object's y
			// axis along the line; a horizontal line (4,0) gives 90.
			float angle = Mathf.Atan2(line.y, line.x) * 180 / Mathf.PI + 90;
			m_electricity.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			var scale = m_electricity.transform.localScale;
			// Scaling by an eighth of the length means an 8 unit gap gives a y scale of 1.
			scale.y = line.magnitude * 0.125f;
			m_electricity.transform.localScale = scale;
		}

		m_onTime = onTime;
		m_offTime = offTime;
	}
}

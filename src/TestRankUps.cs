/*
 * Each time Addlevel is set true, the next Update starts ShowResults, clears the flag and raises
 * LevelNum by one, then plays this object's animation for the new level. Levels run in groups of
 * three per rank: a rank-up clip picks which rank object RankObj points to, then two colour-change
 * steps start ChangeMat to give it Silver and then Gold. ChangeMat acts on whatever RankObj holds
 * when its delay ends.
 */
using UnityEngine;
using System.Collections;

public class TestRankUps : MonoBehaviour {
	public bool Addlevel;
	public int LevelNum;
	public Material Bronze, Silver, Gold;
	public GameObject Rank1, Rank2, Rank3, Rank4, Rank5, Rank6, Rank7;
	private GameObject RankObj;
	public GameObject Buttons;
	/// <summary>
	/// Resets the counter and flag on start, so values set beforehand in the Inspector are
	/// overwritten.
	/// </summary>
	void Start () {
		LevelNum = 1;
		Addlevel = false;
	}

	void Update ()
	{
		if(Addlevel)
		{
			StartCoroutine("ShowResults");
			Addlevel = false;
			// LevelNum starts at 1, so the first trigger handles level 2.
			LevelNum = LevelNum + 1;
			if(LevelNum == 2)
			{gameObject.animation.Play("Rank1_ChangeColor");
			// Rank1 has no rank-up step, so it is chosen here; later ranks are chosen at levels 4,
			// 7, 10, 13, 16 and 19.
			RankObj = Rank1;
			StartCoroutine("ChangeMat", Silver);
			}
			if(LevelNum == 3)
			{gameObject.animation.Play("Rank1_ChangeColor");
			// Uses RankObj as left by level 2, still Rank1.
			StartCoroutine("ChangeMat", Gold);}

			if(LevelNum == 4)
			{gameObject.animation.Play("Rank2_RankUp");
				RankObj = Rank2;}
			if(LevelNum == 5)
			{gameObject.animation.Play("Rank2_ChangeColor");
				StartCoroutine("ChangeMat", Silver);}
			if(LevelNum == 6)
			{gameObject.animation.Play("Rank2_ChangeColor");
				StartCoroutine("ChangeMat", Gold);}

			if(LevelNum == 7)
			{gameObject.animation.Play("Rank3_RankUp");
				RankObj = Rank3;}
			if(LevelNum == 8)
			{gameObject.animation.Play("Rank3_ChangeColor");
				StartCoroutine("ChangeMat", Silver);}
			if(LevelNum == 9)
			{gameObject.animation.Play("Rank3_ChangeColor");
				StartCoroutine("ChangeMat", Gold);}

			if(LevelNum == 10)
			{gameObject.animation.Play("Rank4_RankUp");
				RankObj = Rank4;}
			if(LevelNum == 11)
			{gameObject.animation.Play("Rank4_ChangeColor");
				StartCoroutine("ChangeMat", Silver);}
			if(LevelNum == 12)
			{gameObject.animation.Play("Rank4_ChangeColor");
				StartCoroutine("ChangeMat", Gold);}

			if(LevelNum == 13)
			{gameObject.animation.Play("Rank5_RankUp");
				RankObj = Rank5;}
			if(LevelNum == 14)
			{gameObject.animation.Play("Rank5_ChangeColor");
				StartCoroutine("ChangeMat", Silver);}
			if(LevelNum == 15)
			{gameObject.animation.Play("Rank5_ChangeColor");
				StartCoroutine("ChangeMat", Gold);}

			if(LevelNum == 16)
			{gameObject.animation.Play("Rank6_RankUp");
				RankObj = Rank6;}
			if(LevelNum == 17)
			{gameObject.animation.Play("Rank6_ChangeColor");
				StartCoroutine("ChangeMat", Silver);}
			if(LevelNum == 18)
			{gameObject.animation.Play("Rank6_ChangeColor");
				StartCoroutine("ChangeMat", Gold);}

			if(LevelNum == 19)
			{gameObject.animation.Play("Rank7_Rankup");
				RankObj = Rank7;}
			if(LevelNum == 20)
			{gameObject.animation.Play("Rank7_ChangeColor");
				StartCoroutine("ChangeMat", Gold);}
			if(LevelNum == 21)
			{gameObject.animation.Play("Rank8_Rankup");}

		}
	}
	/// <summary>
	/// Waits 1.2 seconds, then sets the renderer material of the object RankObj refers to at that
	/// moment.
	/// </summary>
	IEnumerator ChangeMat(Material Mat) 
	{
		yield return new WaitForSeconds(1.2f);
		RankObj.transform.renderer.material = Mat;
	}
	IEnumerator ShowResults ()
	{
		// Hides Buttons for 1.75 seconds while the level animation plays.
		Buttons.SetActive(false);
		yield return new WaitForSeconds(1.75f);
		Buttons.SetActive(true);
	}

}

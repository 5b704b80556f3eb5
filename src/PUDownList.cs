/*
 * Shows one power-up display from pus, chosen by index: 1 uses the first selected index and 2 the
 * second. The other displays are hidden, and the stock is written as "x" plus the count into the
 * count text and its first child. Update calls Set again when the chosen display goes inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class PUDownList : MonoBehaviour {
	public List<GameObject> pus;
	public int index=1;

	void OnEnable () {Set ();}

	void Update () {
		if(index ==1 && !pus[Constants.selectedFirstIndex].gameObject.activeSelf)
			Set ();
		else if(index ==2 && !pus[Constants.selectedSecondIndex].gameObject.activeSelf)
			Set ();
	}

	public void Set()
	{
	if(index ==1)
	{
		// The loop bound is the child count, not pus.Count, so pus needs at least that many
		// entries.
		for (int i=0; i<transform.childCount; i++) {
			if (Constants.selectedFirstIndex==i)
			{
				pus[i].gameObject.SetActive(true);
				pus[i].transform.FindChild("count").GetComponent<TextMesh>().text="x"+SetCount(i);
				pus[i].transform.FindChild("count").GetChild(0).GetComponent<TextMesh>().text="x"+SetCount(i);
			}
			else pus[i].gameObject.SetActive(false);
		}
	}
		else if(index ==2)
		{
			for (int i=0; i<transform.childCount; i++) 
			{
				if (Constants.selectedSecondIndex==i)
				{
					pus[i].gameObject.SetActive(true);
					pus[i].transform.FindChild("count").GetComponent<TextMesh>().text="x"+SetCount(i);
					pus[i].transform.FindChild("count").GetChild(0).GetComponent<TextMesh>().text="x"+SetCount(i);
				}
				else pus[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Maps a slot to its static stock. Any index outside 0 to 4 returns -1, which is shown as
	/// "x-1".
	/// </summary>
	int SetCount(int i)
	{
		switch(i)
		{
		case 0://bomb
		{
			{
				return Bomb.count;
			}
		}
		case 1: //magneto
		{
			{
				return Magneto.count;
			}
		}
		case 2:  //nitro
		{
			return Nitro.count;
		}
		case 3://oil
			{
				return Oil.count;
			}
		case 4: //rocket
		{
			return Missle.count;
		}
		default:
		{
			return -1;
		}
		}
	}

}

/*
 * Moves a selector beside a list of items and counts how many are entered. ImOn highlights an item
 * and moves the selector. When ImOff brings the count to zero, that item stays highlighted as the
 * default until another item is entered. Start waits 0.1 s, then highlights item 0 and records the
 * selector's base height.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuParent : MonoBehaviour
{
	public Transform[] childrenItem;
	public Transform selector;
	public float interligne = 0.5f;
	private int alivechildren = 0;
	private int defaulted = 0;

	private float seloriz;
	// Use this for initialization
	public IEnumerator Start ()
	{
		yield return new WaitForSeconds(0.1f);
		
		childrenItem[0].SendMessage("ScrollToPoint", true);
		seloriz = selector.localPosition.y;
	}

	public void CheckNumber()
	{
		// ImOn also raises the count, so item 0 counts as entered.
		if (alivechildren <1)
			ImOn(0);
	}

	public void ImOn (int theitem)
	{
	childrenItem[theitem].SendMessage("ScrollToPoint", true);
		// Item 2 with interligne 0.5 sits 1.0 above seloriz.
		float yo = seloriz + theitem*interligne;
		Vector3 noup =  selector.localPosition;
		noup.y = yo;
		selector.localPosition =  noup;

	if (alivechildren < 1 && theitem!=defaulted)
		{
		childrenItem[defaulted].SendMessage("ScrollToPoint", false);
		}
	alivechildren ++;
	}
	public void ImOff	 (int theitem)
	{
		alivechildren --;
		
		if (alivechildren > 0)
			childrenItem[theitem].SendMessage("ScrollToPoint", false);
		else
			{
			defaulted = theitem;
			print("defaulted on " + theitem);
			}
		
	}

	public void Update ()
	{}
}

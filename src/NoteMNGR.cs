/*
 * Colors a notebook by player color and updates the add and remove posts for the three other
 * colors from a presence vector. Color codes 2–5 map to red, blue, yellow and green, and to vector
 * components x, y, z and w. MyColIs must run first, because HBChangeOn and HBChangeOff do nothing
 * while mycol is 0. Both edit the stored refprezvec before RefreshPosts sends the other colors'
 * codes to gameMNGR and recolors the posts.
 */
using System;
using UnityEngine;

[Serializable]
public class NoteMNGR : MonoBehaviour
{
	public Transform gameMNGR;

	public Transform postRemove;

	public Transform postAdd;

	public Transform cahiermode;

	public Transform anotice;

	public GameObject boutonAdd1;

	public GameObject boutonAdd2;

	public GameObject boutonAdd3;

	public GameObject boutonRemove1;

	public GameObject boutonRemove2;

	public GameObject boutonRemove3;

	public Color32 colorRed;

	public Color32 colorBlue;

	public Color32 colorYellow;

	public Color32 colorGreen;

	public Color32 colorNeutral;

	public int mycol;

	private Color32 colorA;

	private Color32 colorB;

	private Color32 colorC;

	/// <summary>
	/// Last presence per color code 2–5, stored in x..w. 0 means absent, and values above 1.1
	/// enable removal.
	/// </summary>
	private Vector4 refprezvec = Vector4.zero;

	public virtual void Start()
	{
	}

	/// <summary>
	/// Codes outside 2–5 keep the grey own color and leave colorA/B/C from the previous call.
	/// Writes sharedMaterial, so every renderer using those materials changes.
	/// </summary>
	public virtual void MyColIs(int thecol)
	{
		mycol = thecol;
		Color32 ownColor = new Color32(100, 100, 100, byte.MaxValue);
		if (mycol == 2)
		{
			ownColor = colorRed;
			colorA = colorBlue;
			colorB = colorYellow;
			colorC = colorGreen;
		}
		if (mycol == 3)
		{
			ownColor = colorBlue;
			colorA = colorRed;
			colorB = colorYellow;
			colorC = colorGreen;
		}
		if (mycol == 4)
		{
			ownColor = colorYellow;
			colorA = colorRed;
			colorB = colorBlue;
			colorC = colorGreen;
		}
		if (mycol == 5)
		{
			ownColor = colorGreen;
			colorA = colorRed;
			colorB = colorBlue;
			colorC = colorYellow;
		}
		Renderer noteRenderer = cahiermode.GetComponent<Renderer>();
		noteRenderer.sharedMaterial.SetColor("_Fill", ownColor);
		noteRenderer = anotice.GetComponent<Renderer>();
		noteRenderer.sharedMaterial.SetColor("_Color5", ownColor);
		Debug.Log("Notebook got its color: " + mycol);
	}

	public virtual void HBChangeOn(float thelightHB)
	{
		if (mycol == 0)
		{
			return;
		}
		Vector4 presence = refprezvec;
		// The integer part selects the color and the fraction gives the level; the +0.05 absorbs
		// rounding, so 2.97 gives index 3 with level -0.03. Levels above 0.3 become 1: 3.2 sets y
		// to 1.2, and 3.5 sets it to 2.
		int colorIndex = Mathf.FloorToInt(thelightHB + 0.05f);
		float level = thelightHB - colorIndex;
		if (!(level <= 0.3f))
		{
			level = 1f;
		}
		if (colorIndex == 2)
		{
			presence.x = 1 + level;
		}
		if (colorIndex == 3)
		{
			presence.y = 1 + level;
		}
		if (colorIndex == 4)
		{
			presence.z = 1 + level;
		}
		if (colorIndex == 5)
		{
			presence.w = 1 + level;
		}
		RefreshPosts(presence);
	}

	public virtual void HBChangeOff(int colchanged)
	{
		if (mycol != 0)
		{
			Vector4 presence = refprezvec;
			if (colchanged == 2)
			{
				presence.x = 0f;
			}
			if (colchanged == 3)
			{
				presence.y = 0f;
			}
			if (colchanged == 4)
			{
				presence.z = 0f;
			}
			if (colchanged == 5)
			{
				presence.w = 0f;
			}
			RefreshPosts(presence);
		}
	}

	public virtual void RefreshPosts(Vector4 servprez4)
	{
		refprezvec = servprez4;
		// targets and others list the other three colors in the same order as colorA/B/C; for
		// mycol 3 they are red, yellow, green. The default covers code 2 and any other code.
		Vector3 targets = new Vector3(3f, 4f, 5f);
		Vector3 others = new Vector3(servprez4.y, servprez4.z, servprez4.w);
		if (mycol == 3)
		{
			others = new Vector3(servprez4.x, servprez4.z, servprez4.w);
			targets = new Vector3(2f, 4f, 5f);
		}
		else if (mycol == 4)
		{
			others = new Vector3(servprez4.x, servprez4.y, servprez4.w);
			targets = new Vector3(2f, 3f, 5f);
		}
		else if (mycol == 5)
		{
			others = new Vector3(servprez4.x, servprez4.y, servprez4.z);
			targets = new Vector3(2f, 3f, 4f);
		}
		gameMNGR.SendMessage("AddRemoveTgtConfig", targets);
		RefreshPostColorAdd(others);
		RefreshPostColorRemove(others);
	}

	/// <summary>
	/// A color counts as absent at 0.1 or below: its add button shows and its slot takes its color;
	/// otherwise the button hides and the slot turns neutral. Components map to _Color4, _Color3
	/// and _Color2.
	/// </summary>
	public virtual void RefreshPostColorAdd(Vector3 servprez)
	{
		Renderer postRenderer = postAdd.GetComponent<Renderer>();
		if (!(servprez.x <= 0.1f))
		{
			boutonAdd1.SetActive(false);
			postRenderer.sharedMaterial.SetColor("_Color4", colorNeutral);
		}
		else
		{
			boutonAdd1.SetActive(true);
			postRenderer.sharedMaterial.SetColor("_Color4", colorA);
		}
		if (!(servprez.y <= 0.1f))
		{
			boutonAdd2.SetActive(false);
			postRenderer.sharedMaterial.SetColor("_Color3", colorNeutral);
		}
		else
		{
			boutonAdd2.SetActive(true);
			postRenderer.sharedMaterial.SetColor("_Color3", colorB);
		}
		if (!(servprez.z <= 0.1f))
		{
			boutonAdd3.SetActive(false);
			postRenderer.sharedMaterial.SetColor("_Color2", colorNeutral);
		}
		else
		{
			boutonAdd3.SetActive(true);
			postRenderer.sharedMaterial.SetColor("_Color2", colorC);
		}
	}

	/// <summary>
	/// Removal needs presence above 1.1. A level of 0.1 or less from HBChangeOn (1.0–1.1) therefore
	/// enables neither add nor remove, while 1.2 or 2 enables remove.
	/// </summary>
	public virtual void RefreshPostColorRemove(Vector3 servprez)
	{
		Renderer postRenderer = postRemove.GetComponent<Renderer>();
		if (!(servprez.x <= 1.1f))
		{
			boutonRemove1.SetActive(true);
			postRenderer.sharedMaterial.SetColor("_Color4", colorA);
		}
		else
		{
			boutonRemove1.SetActive(false);
			postRenderer.sharedMaterial.SetColor("_Color4", colorNeutral);
		}
		if (!(servprez.y <= 1.1f))
		{
			boutonRemove2.SetActive(true);
			postRenderer.sharedMaterial.SetColor("_Color3", colorB);
		}
		else
		{
			boutonRemove2.SetActive(false);
			postRenderer.sharedMaterial.SetColor("_Color3", colorNeutral);
		}
		if (!(servprez.z <= 1.1f))
		{
			boutonRemove3.SetActive(true);
			postRenderer.sharedMaterial.SetColor("_Color2", colorC);
		}
		else
		{
			boutonRemove3.SetActive(false);
			postRenderer.sharedMaterial.SetColor("_Color2", colorNeutral);
		}
	}

	public virtual void Update()
	{
	}
}

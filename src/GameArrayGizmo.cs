/*
 * Keeps the 9 by 9 board as one float per cell at lane * colonnes + column, its whole part a
 * colour from 2 up, or empty when below 2, and repaints the tiles through TileColor. CheckRow
 * finds a lane whose inner cells are all taken and its leading colour; EvaluateRow and Results
 * then call Win, which messages balloons, flipchart, croc and guys and blinks the lane.
 * ComputeGrid picks a target cell and sends it to the launch pad. Awake must run first, as it
 * allocates cases.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameArrayGizmo : MonoBehaviour
{
	public int lignes = 9;
	public int colonnes = 9;
	public float blockSize = 0.35f;
	
	public Transform crocoObj;
	public Transform tiles;
	public Transform[] explosions;
	public Transform balloons;
	public Transform flipchartMNGR;
	public Transform guysMNGR;
	public Transform launchPad;
	
	public float blinkTime = 0.5f;
	public Color32[] gridColors;
	
	private float[] cases;
	private TileColor tilescript;
	private int nowTurnColor = 2;
	
	
	public virtual void Awake()
	{
		cases = new float[lignes * colonnes];
		tilescript = tiles.GetComponent<TileColor>();
	}
	
	public virtual void InitPlayerColor(Color32[] thecolors)
	{
		gridColors = thecolors;
	}
	
	public virtual void NowTurnIs(int thecolor)
	{
		nowTurnColor = thecolor;
	}
	
	public virtual void ResetMNGR()
	{
		StopAllCoroutines();
		for (int i = 0; i < cases.Length; i++)
			cases[i] = 0;
		tilescript.StopPinging();
		tilescript.ColorGrid(cases);
		for (int i = 0; i < explosions.Length; i++)
			explosions[i].gameObject.SetActive(false);
	}
	
	
	
	public virtual void Empty(int index)
	{
		if (index < 0 || index >= cases.Length)
			return;
		cases[index] = 0;
		tilescript.ColorGrid(cases);
	}
	
	public virtual void FillBlockDecim(int index, float decim)
	{
		if (index < 0 || index >= cases.Length)
			return;
		cases[index] = decim;
	}
	
	public virtual IEnumerator FillBlockEva(int index, int thecolor, float decim)
	{
		if (index < 0 || index >= cases.Length)
			yield break;
		cases[index] = thecolor + decim;
		
		// Colour 2 takes gridColors[0]; after blinkTime the ping stops and the whole grid is
		// repainted from cases.
		StartCoroutine(tilescript.VColorPing(index, Color.white, gridColors[thecolor - 2]));
		yield return new WaitForSeconds(blinkTime);
		tilescript.StopPinging();
		tilescript.ColorGrid(cases);
	}
	
	public virtual void SwitchColor(int index)
	{
		if (index < 0 || index >= cases.Length)
			return;
		if (cases[index] == 0)
			cases[index] = nowTurnColor;
		else
			cases[index] = 0;
		tilescript.ColorGrid(cases);
	}
	
	
	
	//returns the colour that holds the lane, 0 if the lane is not full
	public virtual int CheckRow(int laneindex)
	{
		if (laneindex < 0 || laneindex >= lignes)
			return 0;
		int[] counts = new int[6];
		// Only the inner columns 1 to colonnes - 2 count, seven with colonnes 9; one cell below 2
		// ends the check with 0.
		for (int c = 1; c < colonnes - 1; c++)
		{
			int value = Mathf.FloorToInt(cases[laneindex * colonnes + c]);
			if (value < 2)
				return 0;
			counts[value]++;
		}
		// A tie keeps the lower colour, as only a larger count replaces winner: counts 3, 3, 1, 0
		// for colours 2 to 5 give 2.
		int winner = 2;
		for (int col = 3; col < 6; col++)
		{
			if (counts[col] > counts[winner])
				winner = col;
		}
		return winner;
	}
	
	public virtual IEnumerator EvaluateRow(int laneindex, float delay, bool endturn, bool special)
	{
		yield return new WaitForSeconds(delay);
		
		if (special)
			guysMNGR.SendMessage("QueueSign", (object) 0);
		
		int winner = CheckRow(laneindex);
		if (winner > 1)
		{
			Win(laneindex, winner);
			yield break;
		}
		
		// A won lane returns above without ImDone; otherwise ImDone goes to the parent only when
		// endturn is set.
		if (endturn)
			transform.parent.SendMessage("ImDone");
	}
	
	public virtual void Results()
	{
		for (int l = 0; l < lignes; l++)
		{
			int winner = CheckRow(l);
			if (winner > 1)
			{
				Win(l, winner);
				return;
			}
		}
		transform.parent.SendMessage("ImDone");
	}
	
	public virtual void Win(int laneindex, int thecolor)
	{
		// seven stays true only when every inner cell holds the winning colour, not just most of
		// them.
		bool seven = true;
		for (int c = 1; c < colonnes - 1; c++)
		{
			if (Mathf.FloorToInt(cases[laneindex * colonnes + c]) != thecolor)
				seven = false;
		}
		
		print("lane " + laneindex + " won by colour " + thecolor);
		
		balloons.SendMessage("PlayWinBalloons", new Vector3(thecolor - 2, thecolor - 2, seven ? 1 : 0));
		flipchartMNGR.SendMessage("PageTurnWin");
		crocoObj.SendMessage("gameiswon");
		guysMNGR.SendMessage("Guy3WinSign", 1f);
		guysMNGR.SendMessage("Guy2PlayFlag", new Vector2(thecolor - 1, 0));
		// Colour 3 gives sign 2 * 1 + 2 = 4 with seven, and 3 without.
		guysMNGR.SendMessage("QueueSign", 2 * (thecolor - 2) + (seven ? 2 : 1));
		
		StartCoroutine(BlinkRow(laneindex));
	}
	
	public virtual IEnumerator BlinkRow(int laneindex)
	{
		// Loops until StopAllCoroutines, as in ResetMNGR: inner cells show white for 0.25 s, then
		// the stored colours for 0.25 s.
		while (true)
		{
			for (int c = 1; c < colonnes - 1; c++)
				tilescript.VColorIndex(laneindex * colonnes + c, Color.white);
			yield return new WaitForSeconds(0.25f);
			tilescript.ColorGrid(cases);
			yield return new WaitForSeconds(0.25f);
		}
	}
	
	
	
	public virtual void ComputeGrid(int thecolor)
	{
		int bestcount = -1;
		int[] bestlanes = new int[lignes];
		int nbest = 0;
		
		// Skips the edge lanes and full lanes, keeps the lanes with the most cells of thecolor and
		// picks one at random; with none left, it uses the middle lane, lignes / 2.
		for (int l = 1; l < lignes - 1; l++)
		{
			int mine = 0;
			bool full = true;
			for (int c = 1; c < colonnes - 1; c++)
			{
				int value = Mathf.FloorToInt(cases[l * colonnes + c]);
				if (value == thecolor)
					mine++;
				if (value < 2)
					full = false;
			}
			if (full)
				continue;
			
			if (mine > bestcount)
			{
				bestcount = mine;
				nbest = 0;
			}
			if (mine == bestcount)
			{
				bestlanes[nbest] = l;
				nbest++;
			}
		}
		
		int lane = (nbest > 0) ? bestlanes[UnityEngine.Random.Range(0, nbest)] : lignes / 2;
		
		// The first inner cell below 2 is the target; colonnes - 2 is kept only if there is none,
		// as in a full fallback lane.
		int column = colonnes - 2;
		for (int c = 1; c < colonnes - 1; c++)
		{
			if (Mathf.FloorToInt(cases[lane * colonnes + c]) < 2)
			{
				column = c;
				break;
			}
		}
		
		int stones = 0;
		for (int c = 0; c < column; c++)
		{
			if (cases[lane * colonnes + c] > 0)
				stones++;
		}
		
		// Lane 3, column 2 with one stone in front gives 3 * 9 + 2 + 0.1 = 29.1.
		float tgtcell = lane * colonnes + column + 0.1f * stones;
		Debug.Log("cpu " + thecolor + " aims at lane " + lane + " column " + column + " (" + stones + " stones in front)");
		launchPad.SendMessage("RequestLaunch", tgtcell);
	}
	
	
	
	public virtual IEnumerator ShowExplosion(Vector3 pos, float time, int colorindex)
	{
		Transform explosion = explosions[colorindex];
		explosion.position = pos;
		explosion.gameObject.SetActive(true);
		yield return new WaitForSeconds(time);
		explosion.gameObject.SetActive(false);
	}
}

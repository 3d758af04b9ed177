/*
 * Colors a tile grid mesh through per-vertex colors, treating each four consecutive vertices as
 * one tile: tile i uses vertices 4i to 4i+3. meshcolors mirrors the mesh's color array; each
 * method edits it and writes it back whole. ColorGrid maps each float value to one of four colors,
 * which InitPlayerColor can replace. VColorPing blinks one tile until another call clears pinging.
 */
using UnityEngine;
using System.Collections;
public class TileColor : MonoBehaviour {
	private Color32 colorRed = new Color32(255,0,0,1); 
	private Color32 colorBlue = new Color32(0,255, 0, 1); 
	private Color32 colorYellow = new Color32(255,0,255,1); 
	private Color32 colorGreen = new Color32(0,0,255,1);
		private Mesh mesh; 
		private bool red = true;
	private Color[] meshcolors;
	private float frac;
	private bool pinging=false;
	//--------------------------------------------------------------------------------      	
	/// <summary> {TileColor}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		MeshFilter mf = GetComponent<MeshFilter>();
		// Reading mf.mesh gives this object its own mesh instance, so color edits don't touch
		// other objects that share the asset.
		mesh  = mf.mesh;
		meshcolors = new Color[mesh.vertexCount];
VColorFill(Color.white);
}
	public void InitPlayerColor ( Color32[] gridColors) {
		// Expects at least four entries, ordered as ColorGrid ranks them from value 2 up to 5 and
		// above.
		colorRed = gridColors[0];
		colorBlue = gridColors[1];
		colorYellow = gridColors[2];
		colorGreen = gridColors[3];
	}
	public void VColorFill (Color fillcoll) {
		for (int i=0 ; i < mesh.vertexCount ; i++){
			meshcolors[i] = fillcoll;
			}
		// Only assigning mesh.colors makes the edits visible; changing meshcolors alone shows
		// nothing.
		mesh.colors = meshcolors;
	}//endfill
	public void VColorIndex (int index, Color fillcoll) {
		// Stops any running ping so it can't overwrite this tile on its next step.
		pinging = false;
		for ( int j=0; j < 4 ; j++) {
			int vertnum = index*4 + j;
			meshcolors[vertnum] = fillcoll;
			}
		mesh.colors = meshcolors;
	}//endfillindex
	public void VColorChecker (int count) {
		pinging = false;
		for (int i=0; i < count ; i++) {
			if (red)
				VColorIndex (i, Color.red);
			else 
				VColorIndex (i, Color.blue);
			// The flag persists between calls, so a later checker call continues the red/blue
			// alternation where the last one stopped.
			red = !red;
			}
	}
	public void StopPinging () {
		pinging = false;
	}
	public IEnumerator VColorPing (int index, Color fillcollori, Color fillcol) {
		pinging = true;
		float decal = Time.time;
		while (pinging) {
		// The blend goes 0 → 1 → 0 each second. For example, 0.25 s after the start frac is 0.5,
		// and at 0.5 s it is 1.
		frac = Mathf.PingPong((Time.time-decal) * 2, 1); //attention
		Color32 colblend = Color32.Lerp(fillcollori, fillcol, frac);
		for ( int j=0; j < 4 ; j++) {
			int vertnum = index*4 + j;
			meshcolors[vertnum] = colblend;
			}
		mesh.colors = meshcolors;
		// The tile updates about 50 times per second until pinging is cleared.
		yield return new WaitForSeconds(0.02f);
		}
	}
	public void ColorGrid (float[] values) {
		for (int i = 0 ; i < values.Length ; i++) {
			// The value is floored, then thresholded: 2.x gives colorRed, 3.x colorBlue, 4.x
			// colorYellow, 5 and up colorGreen, and anything below 2 stays white.
			int tilevalue = Mathf.FloorToInt(values[i]);
			Color col = Color.white;
			if (tilevalue > 4){
				col = colorGreen;}
			else if (tilevalue > 3) {
				col = colorYellow;}
			else if (tilevalue > 2) {
				col = colorBlue;}
			else if (tilevalue > 1) {
				col = colorRed;}
			for (int j=0 ; j < 4 ; j++) {
				int vertnum = i*4 + j;
				meshcolors[vertnum ] = col;
				}
			}
		mesh.colors = meshcolors;
	}//end of colorgrid
	/// <summary> {TileColor}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}

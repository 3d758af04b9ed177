using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PBoardMGMT : MonoBehaviour
{
	public Transform page;
	public Transform souspage;
	public Transform pagehold;

	public float  holdDelay = 1.0f;
	public int  URows = 2;
	public int  VColumns = 2;
	int  gridLength = 1; 
	float  tileX = 1.0f;
	float  tileY = 1.0f;
	float  scaleX = 1.0f;
	float  scaleY = 1.0f;
	private AudioSource source;
	
	public virtual void  OnValidate (){
		gridLength = URows * VColumns;
		scaleX = 1 / (float)VColumns;
		scaleY = 1 / (float)URows;
	}
	
	/// <summary>
	/// Caches the AudioSource that the page turns play and recomputes the grid values, because
	/// OnValidate only runs in the editor.
	/// </summary>
	public virtual void  Awake (){
	    source = GetComponent<AudioSource>();
		gridLength = URows * VColumns;
		scaleX = 1 / (float)VColumns;
		scaleY = 1 / (float)URows;
	}
		
	/// <summary>
	/// Treats cells as numbered row by row from zero: with the default 2x2 grid, cell 3 gives col
	/// 1, row 1, a scale of (0.5, 0.5) and an offset of (0.5, 0.5). Because it writes
	/// sharedMaterial, every renderer sharing that material changes too.
	/// </summary>
	public virtual void  ScaleTexture ( Renderer tgt ,   int  cell  ){
		scaleX = 1 / (float)VColumns;
		scaleY = 1 / (float)URows;
		int  col = cell % VColumns;
		int  row = (cell - col) / VColumns;
		tgt.sharedMaterial.mainTextureScale = new Vector2 (scaleX , scaleY );
		tgt.sharedMaterial.mainTextureOffset = new Vector2 (scaleX * col , scaleY * row);
	}
	
	public virtual void  Start (){
		Renderer rholdend = pagehold.GetComponent<Renderer>();
		ScaleTexture(rholdend,8);
	}
	
	/// <summary>
	/// Must run through StartCoroutine. It shows cell turncol-2 on the turning page at once, but on
	/// pagehold only after holdDelay, so the underlying page changes once the turn has finished.
	/// </summary>
	public virtual IEnumerator NewPageTurn ( int  turncol  ){
		Renderer pagerend = page.GetComponent<Renderer>();
		ScaleTexture(pagerend,turncol-2);
		page.SendMessage("PlayOnce");
		souspage.SendMessage("PlayOnce");
		source.PlayDelayed(0.3f);
		yield return new WaitForSeconds(holdDelay);
		Renderer rholdend = pagehold.GetComponent<Renderer>();
		ScaleTexture(rholdend,turncol-2);
	}



	public virtual void  PageTurn ( float  u  ){
		// Uses the renderer's own material and changes only the offset, keeping whatever scale it
		// already had.
		page.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (u ,0.5f );
		page.SendMessage("PlayOnce");
		souspage.SendMessage("PlayOnce");
		StartCoroutine(OffsetmapU (u ));
		source.PlayDelayed(0.3f);
	}
	
	public virtual IEnumerator OffsetmapU ( float  u  ){
		yield return new WaitForSeconds(holdDelay);
		pagehold.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (u ,0.5f );
	}
	
	public virtual IEnumerator PageTurnWin (){
		Renderer pagerend = page.GetComponent<Renderer>();
		ScaleTexture(pagerend,7);
		page.SendMessage("PlayOnce");
		souspage.SendMessage("PlayOnce");
		source.PlayDelayed(0.3f);
		yield return new WaitForSeconds(holdDelay);
		Renderer rholdend = pagehold.GetComponent<Renderer>();
		ScaleTexture(rholdend,7);
	}
	
	public virtual void  ResetMe (){
		// Stops pending delayed pagehold updates, so they cannot overwrite cell 8 after the reset.
		StopAllCoroutines();
		Renderer rholdend = pagehold.GetComponent<Renderer>();
		ScaleTexture(rholdend,8);
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  Main (){
	}
}

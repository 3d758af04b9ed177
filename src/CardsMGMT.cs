/*
 * Drives two screen transitions: an alpha fade on blackFadeObj's renderer, and a mask whose
 * material float "_Fade" runs between 0 and crclC. Each coroutine animates over temps seconds, and
 * each instant method jumps straight to an end state. Every transition also moves camshield's
 * local z: to 1 with the opaque or 0 state, and to -2 with the transparent or crclC state. Awake
 * must run first, since it caches the two renderers every other method uses.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CardsMGMT : MonoBehaviour {

	public Transform circlMskObj;
	public Transform blackFadeObj;
	/// <summary>
	/// Value of "_Fade" in the transparent mask state. The mask coroutines scale progress by it, so
	/// 1.2 over 2 seconds ramps 0.6 per second.
	/// </summary>
	public float crclC = 1.2f;
	public Transform camshield;
	
	Renderer rendMsk;
	Renderer rendFade;

	public void Awake () {
		rendMsk = circlMskObj.GetComponent<Renderer>();
		rendFade = blackFadeObj.GetComponent<Renderer>();
		// Starts the mask at 0, the same value MskBlack and the end of Msk2Black set.
		rendMsk.material.SetFloat("_Fade",0);
	}
	
	public void Start () {
		
	}
	

	// The FADES
	
	public IEnumerator Fade2Black(float temps)
	{
		// The shield moves to z 1 before the ramp starts, while Fade2Transp moves it back only
		// after alpha reaches 0.
		Vector3 pos = camshield.localPosition;
		pos.z = 1;		//position shield en noir
		camshield.localPosition = pos;
		Color col;
		
			// Alpha is the time gathered before this frame divided by temps, so the first frame
			// shows 0. With temps 0 or less the loop never runs and only the final assignment
			// applies.
			for(float i =0;i<temps;i+=Time.deltaTime)
					{
						float progress = i/temps;
						//opacité2 0->1
						col = rendFade.material.color;
						col.a = progress;
						rendFade.material.color = col;
						
						yield return null;
						}
				// The loop stops short of 1, so the end alpha is set explicitly.
				col = rendFade.material.color;
				col.a = 1;
				rendFade.material.color = col;
				
						}	

	public IEnumerator Fade2Transp(float temps)
	{
		Color col;
		// Mirror of Fade2Black: alpha falls from 1 toward 0, then is forced to 0.
		for(float i =0;i<temps;i+=Time.deltaTime)
					{
						float progress = i/temps;
						//opacité2 1->0
						col = rendFade.material.color;
						col.a = (1-progress);
						rendFade.material.color = col;
						
						yield return null;
						}
		//opacité shield à 0
		col = rendFade.material.color;
		col.a = 0;
		rendFade.material.color = col;
		//position shield en transp
		Vector3 pos = camshield.localPosition;
		pos.z = -2;
		camshield.localPosition = pos;
		
						}	
			
			
			
						
						
	/// <summary>
	/// Instant counterparts of the coroutines: same end alpha or _Fade and same shield z, with no
	/// frame waited.
	/// </summary>
	public void CardTransp()
	{
		Color col = rendFade.material.color;
		col.a = 0;
		rendFade.material.color = col;
		Vector3 pos = camshield.localPosition;
		pos.z = -2;
		camshield.localPosition = pos;
						}
	public void CardBlack()
	{
		Color col = rendFade.material.color;
		col.a = 1;
		rendFade.material.color = col;
		Vector3 pos = camshield.localPosition;
		pos.z = 1;
		camshield.localPosition = pos;
						}
	public void MskBlack()
	{
		rendMsk.material.SetFloat("_Fade",0);
		Vector3 pos = camshield.localPosition;
		pos.z = 1;
		camshield.localPosition = pos;
						}
	public void MskTransp()
	{
		rendMsk.material.SetFloat("_Fade",crclC);
		Vector3 pos = camshield.localPosition;
		pos.z = -2;
		camshield.localPosition = pos;
		
						}
		
					
	
		
		
	//The Masks
   	public IEnumerator Msk2Black(float temps)
	{
		Vector3 pos = camshield.localPosition;
		pos.z = -2;//position shield en transp
		camshield.localPosition = pos;
		// _Fade goes from crclC down toward 0; with crclC 1.2 and temps 2, it is 0.6 after 1
		// second.
		rendMsk.material.SetFloat("_Fade",crclC);
		for(float i =0;i<temps;i+=Time.deltaTime)
					{
						float progress = i/temps;
						//opacité2 0->1
						rendMsk.material.SetFloat("_Fade",(1-progress)*crclC);
						
						yield return null;
						}
		rendMsk.material.SetFloat("_Fade",0);
		
		//position shield en noir
		pos = camshield.localPosition;
		// The shield goes to z 1 only once the mask has reached 0.
		pos.z = 1;
		camshield.localPosition = pos;
					}
	public IEnumerator Msk2Transp(float temps)
	{
		Vector3 pos = camshield.localPosition;
		pos.z = 1;		//position shield en noir
		camshield.localPosition = pos;
		rendMsk.material.SetFloat("_Fade",0);
		for(float i =0;i<temps;i+=Time.deltaTime)
					{
						float progress = i/temps;
						//opacité2 0->1
						rendMsk.material.SetFloat("_Fade",progress*crclC);
						
						yield return null;
						}
		rendMsk.material.SetFloat("_Fade",crclC);
		{
		//position shield en transp
		pos = camshield.localPosition;
		// The shield returns to z -2 only after _Fade has been set to crclC.
		pos.z = -2;
		camshield.localPosition = pos;	}}
		
	public void Update () {}
}

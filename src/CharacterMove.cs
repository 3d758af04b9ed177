/*
 * Moves the cible transform along a path through the passpoints at speed vitesse, as straight legs
 * joined by circular arcs sized from each point's local scale y. Start waits a delay and launches
 * MoveAlongTrajectory, which runs one frame loop per leg or arc and carries leftover time between
 * pieces through timerseg and tempsPourSeg. Update rebuilds the same geometry to draw debug rays,
 * sums the path length, and stretches this transform to the total travel time.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Makes Update run in the editor too, so the path preview and line sizing follow edits without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]
[System.Serializable]
public class CharacterMove : MonoBehaviour {
	
	//CORE
	public Transform cible;
	public Transform[] passpoints;
	public float filet = 1;
	public float vitesse = 2;
	public bool follow;
	/// <summary>
	/// Number of blue ray steps Update uses to draw each arc.
	/// </summary>
	public float previewDef = 16;
		
	/// <summary>
	/// Time spent inside the current piece. When a piece ends, the excess over tempsPourSeg is kept
	/// and starts the next piece, so speed stays even across joins.
	/// </summary>
	float timerseg;
	float tempsPourSeg;
	
	public IEnumerator Start () {
	
		// The parent's local x is used as a delay in seconds, so 3 starts movement after 3
		// seconds.
		float mytime = this.transform.parent.transform.localPosition.x;
		yield return new WaitForSeconds(mytime);
		StartCoroutine(MoveAlongTrajectory());
	}
	public IEnumerator MoveAlongTrajectory()
	{
		
		// Needs at least three passpoints; with two or fewer the coroutine ends without moving
		// cible.
		if(passpoints.Length>2)
			{
		for(int i = 1 ; i< passpoints.Length ; i++)
							{
		//ISOLER PARAMETRES TRAJECT -------------------------------------------------
	
		//point1, point2 et direction
		Vector3 pointIn = passpoints[i-1].position;
		Vector3 point = passpoints[i].position;
		Vector3 vecIn = pointIn - point;
		
			float vecInDist = Vector3.Distance(pointIn,point);
			//filet qui réduit la distance du segment du le cas échéant
			float filetIn;
			float filetOut;
			// Clamped so the leg keeps positive length: filetIn stays between 0.01 and the leg
			// length minus 0.2, and filetOut between 0.01 and what remains minus 0.1.
			filetIn = passpoints[i-1].localScale.y;
			//clamp
			filetIn = Mathf.Clamp(filetIn,0.01f,vecInDist-0.2f);
			//segOut
			filetOut = passpoints[i].localScale.y;
			//clamp
			filetOut = Mathf.Clamp(filetOut,0.01f,vecInDist-filetIn - 0.1f);
			
		//distance du segment	
		float segDistance = (vecInDist-filetIn-filetOut) ;
		
		// Subtracting the previous piece's duration leaves the overshoot from its last frame. Both
		// fields start at 0, so the first leg starts at 0.
		timerseg -= tempsPourSeg;
		print("overtime from curve : "+timerseg);
		// Example: a leg 10 long with filetIn 1 and filetOut 2 gives segDistance 7, which lasts
		// 3.5 seconds at vitesse 2.
		tempsPourSeg = segDistance /vitesse;
		float rate;
		
		while(timerseg < tempsPourSeg)
						{
							//espace des droites
							rate = timerseg/tempsPourSeg;
							timerseg += Time.deltaTime;
							//position par interpolation
							cible.transform.position =  pointIn + vecIn.normalized * -1 * filetIn + vecIn.normalized * -1 * segDistance * rate;
							//orientation along vec
							cible.transform.forward = -vecIn.normalized;
							yield return null;
							}
		//limit dernier point
			if((i+1)<passpoints.Length)
				{
					//vecteur 2
					Vector3 vecOut = passpoints[i+1].position-point;
					//ANGLE
					float pointAngle  = Vector3.Angle(vecIn,vecOut);
					
					//CENTRE DU CERCLE
					Vector3 vecCentre = vecIn.normalized + vecOut.normalized;
					
					// Distance from point to the arc centre along the bisector. For a right-angle
					// turn, pointAngle 90 gives filetOut/cos 45°, about 1.41*filetOut, and a
					// radius equal to filetOut.
					float vecAmp = filetOut/(Mathf.Cos(pointAngle*0.5f*Mathf.Deg2Rad)	); //Useful for various calc
					vecCentre  = vecCentre.normalized * vecAmp;
				
					//RAYON
					
						Vector3 vecRayon = (vecIn.normalized * filetOut) - vecCentre;
					//AXE DE PIVOT
						Vector3 centerpivot = Vector3.Cross(-vecCentre,vecRayon);
					//circumsphère et angle local
						float circleCirc = Mathf.PI*vecRayon.magnitude*2;
						// The arc turns through 180 minus pointAngle degrees, so 90 gives a
						// quarter circle of length π*r/2.
						float localCircAngle = (90 - pointAngle*0.5f)*2;
						float localCirc = (circleCirc*localCircAngle)/360;
								
					//Circulaire
						timerseg -= tempsPourSeg;
						print("overtime from straight : "+timerseg);
						tempsPourSeg = localCirc /vitesse;
					while(timerseg < tempsPourSeg)
							{
							rate = timerseg/tempsPourSeg;
							timerseg += Time.deltaTime;
							//vector rayon dynamic
							Vector3 vecRayDyn = Quaternion.AngleAxis(-localCircAngle*rate,centerpivot) * vecRayon;
							//tangente dynamique 
							Vector3 vectanDyn = Quaternion.AngleAxis(-90,centerpivot) * vecRayDyn;
							//position sur cercle
							cible.transform.position = point + vecCentre + vecRayDyn;
							cible.transform.forward = vectanDyn.normalized;
							yield return null;
							}
					}
				}
				}
	
	}
	
	/// <summary>
	/// Preview pass using the same geometry as MoveAlongTrajectory, except that here the scale-y
	/// values are used unclamped.
	/// </summary>
	public void Update () {

		//affichage tout droit accumules
		float distance = 0;
		if(passpoints.Length>2)
			{
				distance = 0;
				
				for(int i = 1 ; i< passpoints.Length ; i++)
				{
					//--------------------------------------------------------segment droit
					
					//point1, point2 et direction
					Vector3 pointIn = passpoints[i-1].position;
					Vector3 point = passpoints[i].position;
					Vector3 vecIn = pointIn - point;
					//distance seg
						float vecInDist = Vector3.Distance(pointIn,point);
					//filets qui réduisent la distance du segment le cas échéant
					float filetIn;
					float filetOut;
						filetIn = passpoints[i-1].localScale.y;
						filetOut = passpoints[i].localScale.y;
						
						//longueur du seg directe
						float segDistance = (vecInDist-filetIn-filetOut) ;
				//affichage du segment	
					Debug.DrawRay(pointIn + vecIn.normalized * -1 * filetIn,vecIn.normalized * -1 * (segDistance),Color.cyan);
					
					
				//accumuler
				distance += segDistance;
					
					
				//--------------------------------------------affichage arc
				
					//vecteur 2
					if(i+1<passpoints.Length)
						{
						Vector3 vecOut = passpoints[i+1].position - point;
						//ANGLE
						float pointAngle  = Vector3.Angle(vecIn,vecOut);
						// Collinear points give 180°, where the cosine below is 0; such arcs are
						// skipped and only a message is printed.
						if(pointAngle!=180)
							{
					
						//CENTRE DU CERCLE
						Vector3 vecCentre = vecIn.normalized + vecOut.normalized;
						float vecAmp = filetOut/(Mathf.Cos(pointAngle*0.5f*Mathf.Deg2Rad)	); //Useful for various calc
						vecCentre  = vecCentre.normalized * vecAmp;
						
						
						//RAYON
						Vector3 vecRayon = (vecIn.normalized * filetOut) - vecCentre;
						//AXE DE PIVOT
						Vector3 centerpivot = Vector3.Cross(-vecCentre,vecRayon);
						//circumsphère et angle local
						float circleCirc = Mathf.PI*vecRayon.magnitude*2;
						float localCircAngle = (90 - pointAngle*0.5f)*2;
						float localCirc = (circleCirc*localCircAngle)/360;
						
						
						
						
						// Red runs from point to the centre, green from the centre to the arc
						// start, and blue traces the arc in previewDef steps, each
						// localCirc/previewDef long.
						Debug.DrawRay(point,vecCentre,Color.red);
						Debug.DrawRay(point + (vecCentre),vecRayon,Color.green);
						
						
						for(float ai = 0;ai < previewDef;ai+=1)
						{
							Vector3 vecRayDyn = Quaternion.AngleAxis(-localCircAngle/previewDef*ai,centerpivot) * vecRayon;
							
							Vector3 vectanDyn = Quaternion.AngleAxis(-90,centerpivot) * vecRayDyn;
							
							Debug.DrawRay(point + (vecCentre) + vecRayDyn,vectanDyn.normalized*localCirc / previewDef ,Color.blue);
							}
							
						// distance totals legs plus arcs.
						distance += localCirc;
						
					
					} else print("! Aligned points !");
			
				}
				
				}
				
				}
			//colliding line
			float lineCam = -this.transform.parent.localPosition.z;
			Vector3 linePos = this.transform.localPosition;
			linePos.x = lineCam;
			linePos.y = -distance/vitesse*0.5f;
			this.transform.localPosition = linePos;
			Vector3 lineScale = this.transform.localScale;
			lineScale.x = distance/vitesse;
			this.transform.localScale = lineScale;
			
		
		
}
}

/*
 * Animates a mesh that stores several poses back to back in one vertex array. Showing a pose
 * writes a copy of the array in which every vertex outside that pose's range sits at the origin.
 * Start captures the original vertices and must run before any pose method. Inspector booleans act
 * as one-shot buttons that Update handles and then clears. PlaySequence steps through the poses
 * every frameTime seconds until playing is cleared.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MeshAnim : MonoBehaviour
{
	public float frameTime = .1f;
	/// <summary>
	/// Start vertex of each pose, in ascending order. Pose n shows submeshes[n] through
	/// submeshes[n+1] inclusive, and the last pose runs to the end. For example, with {0,40,90} and
	/// 100 vertices the poses span 0–40, 40–90 and 90–99.
	/// </summary>
	public int[] submeshes;
    public int checkpose;
	public bool check;

	public bool zero;
	public bool reset;


	public int debugFromVert;
	public bool debugmode;
	public bool checkAnim;
	public bool stopAnim;

	Mesh mesh;

	Vector3[] oriVertices;
	Vector3[] zeroVertices;
	Vector3[] modedVertices;

	bool playing;
	bool debugging;

	public virtual void  OnValidate ()
	{
		// The upper bound equals the vertex count, at which ShowFrom shows no vertices.
		if (mesh != null)
			debugFromVert = Mathf.Clamp (debugFromVert, 0, mesh.vertices.Length);
	}

	public virtual void  Start ()
	{
		// Reading .mesh gives this object its own mesh instance, so vertex edits leave the shared
		// asset alone.
		mesh = transform.GetComponent<MeshFilter> ().mesh;

		oriVertices = mesh.vertices;
		// New Vector3 arrays already hold zeros, so these are all-zero without calling initZero.
		zeroVertices = new Vector3[mesh.vertices.Length];		
		modedVertices = new Vector3[mesh.vertices.Length];	
	}

	public virtual void  initZero ()
	{
		for (int i = 0; i < zeroVertices.Length; i ++) {
			zeroVertices [i] = Vector3.zero;  
		}
	}


	public virtual void  ZeroOutMesh ()
	{


		mesh.vertices = zeroVertices;

	}

	public virtual void  ResetMesh ()
	{

		mesh.vertices = oriVertices;
	}


	//===========================================================================
	//show mesh animation

	//======show a whole pose (submesh)
	public virtual void  ShowPose (int poseindex)
	{
		// Starting from all zeros collapses every vertex of the other poses to the origin.
		System.Array.Copy (zeroVertices, modedVertices, zeroVertices.Length);

		
		int poseStart_vert = submeshes[poseindex];
		int poseEnd_vert = 0;

		if (poseindex < submeshes.Length - 1)
			poseEnd_vert = submeshes[poseindex + 1] + 1;
		else
			poseEnd_vert = zeroVertices.Length;


		for (int i = poseStart_vert; i < poseEnd_vert; i++) {
			modedVertices [i] = oriVertices [i];
		}

	

		mesh.vertices = modedVertices;
	}


	//=====show from which vertex (mimic progress) debug
	public virtual void  ShowFrom (int fromvert)
	{
		System.Array.Copy (zeroVertices, modedVertices, zeroVertices.Length);


		for (int i = fromvert; i < zeroVertices.Length; i ++) {
			modedVertices [i] = oriVertices [i];
		}

		mesh.vertices = modedVertices;
	}


	//=====show where a vertex reaches
	public virtual IEnumerator  RoutineDebug ()
	{
		// In debug mode Update starts this every frame, and this flag keeps runs from overlapping.
		if (debugging)
			yield break;

		debugging = true;
		ShowFrom (debugFromVert);
		yield return new WaitForSeconds (0.1f);
		debugging = false;
	}


	//===========================================================================
	//animation routine
	//ROUTINE ALL POSES========
	public virtual IEnumerator  PlaySequence ()
	{
		// Stops a second loop from starting. StopAllAnims, stopAnim or debugmode clear playing,
		// and the loop then ends after its current wait.
		if (playing)
			yield break;

		playing = true;
		int count = 0;

		while (playing) {

			//          Double check to reset the count.
			if (count > submeshes.Length - 1) {
				count = 0;
			}

			ShowPose (count);
			yield return new WaitForSeconds (frameTime);
			count++;
		
		}
	}

	//#################################################################################
	//############################################################ STOPALL ANIMATION
	public virtual void  StopAllAnims ()
	{
		playing = false;
	}


	public virtual void  awakeanim ()
	{
		// An empty submeshes array would make ShowPose index out of range, so nothing starts then.
		if (submeshes.Length != 0)
			StartCoroutine (PlaySequence ());
	}

	//# UPDTE
	public virtual 	void  Update ()
	{
		//zero out mesh
		if (zero) {
			ZeroOutMesh ();
			zero = false;
		}

		//reset mesh
		if (reset) {
			ResetMesh ();
			reset = false;
		}

		//check pose
		if (check) {

			// checkpose is not clamped and must be a valid index into submeshes.
			ShowPose (checkpose);
			check = false;
		}



		//check anim
		if (checkAnim) {

			StartCoroutine (PlaySequence ());
			checkAnim = false;
		}


		if (stopAnim) {
			playing = false;
			stopAnim = false;
		}

		//debug
		if (debugmode) {
			// debugmode is never cleared, so every frame stops the sequence and shows the mesh
			// again from debugFromVert.
			playing = false;
			StartCoroutine (RoutineDebug ());
		}

	}
}

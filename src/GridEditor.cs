/*
 * Turns a left click on this object's collider into the index of a lignes-by-colonnes grid cell
 * and sends it to the parent as SwitchColor. Start must run first so the clamp bounds exist.
 */
using UnityEngine;

[System.Serializable]
public class GridEditor : MonoBehaviour {
	public Vector3 origin = Vector3.zero;
	
	public int lignes = 9;
	public int colonnes = 9;
	public float blocksize = 0.5f;
	
	public float mouseThresold = 11.0f;
	private Vector3 mouseoldpos = Vector3.zero;
	
	private float maxZ ;
	private float maxX ;
	
	private int currentindex;
	private bool outOfGrid = true;
	
	/// <summary>
	/// Clamps the world x and z of the hit to the grid, flagging outOfGrid if either moved. Row i
	/// comes from x and column j from z, so index = j + i*colonnes. For example, blocksize 0.5,
	/// colonnes 9, x 1.2 and z 0.7 give i 2, j 1 and index 19.
	/// </summary>
	public virtual void FindIndex( float x ,   float z   )   {
		outOfGrid = false;
		float xComplete = Mathf.Clamp(x,0,maxX);
		if(xComplete != x) outOfGrid = true;
		int index_i = Mathf.FloorToInt( xComplete / blocksize );
		
		float zComplete = Mathf.Clamp(z,0,maxZ);
		if(zComplete != z) outOfGrid = true;
		int index_j = Mathf.FloorToInt( zComplete / blocksize );
		
		currentindex = index_j + index_i * colonnes;
	}
	//=================================
	// MonoBehaviour methods
	//=================================
	public virtual void Start () {
		// The 0.001 margin keeps an edge hit in the last cell: 9*0.5-0.001 = 4.499, which floors
		// to 8, not 9.
		maxX = lignes * blocksize - 0.001f;
		maxZ = colonnes * blocksize - 0.001f;
	}
	
	public virtual void Update ()  {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit) && hit.transform == transform){
				FindIndex( (hit.point.x ) ,(hit.point.z ) );
				if(!outOfGrid)transform.parent.SendMessage ("SwitchColor" ,currentindex);
			}
		}
	
	
	}
	
	public virtual void Main () {
	}
}

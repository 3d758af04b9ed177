/*
 * Draws a curve through points on a LineRenderer. updateshape passes points and segs to
 * Curver.MakeCatmullCurve, then sets colors, widths and positions from the result. In linkMode,
 * points are first rebuilt from the world positions of the links transforms. Update redraws once
 * when refresh is ticked. While animrefresh is on, a coroutine redraws refreshFPS times per
 * second, and it is stopped when animrefresh is cleared.
 */
using UnityEngine;
using System.Collections;
public class SplineRenderer : MonoBehaviour {
	public Vector3[] points;
	public Transform[] links;
	public bool linkMode=false;
	public int segs=2; 
	public Vector2 width = new Vector2(.5F, .5F);
	public LineRenderer lineRenderer;
	public Color c1 = Color.yellow;
	public Color c2 = Color.red;
	//====================
	public int refreshFPS = 30;
	public bool refresh;
	public bool animrefresh=false; // animation
	//====================
	private bool refreshing=false;
	//---linkMode--------------------------------------------------------------------------------      	
	public void updatelinks () {
		// The array is rebuilt on every call, so its length always matches links.
		points = new Vector3[(links.Length)];
		for(int i = 0 ; i < links.Length ; i++){
		Vector3 t = links[i].position;
		points[i] = t;
		}
	}
	//--------------------------------------------------------------------------------      	
	public void UpdateLineRenderer () {
		lineRenderer.startColor = c1;
		lineRenderer.endColor = c2;
		lineRenderer.startWidth = width.x;
		lineRenderer.endWidth = width.y;
		lineRenderer.numPositions = (points.Length);
		lineRenderer.SetPositions(points);
		}
	/// <summary> {SplineRenderer}.OnValidate[MonoBehaviour] - Editor script helper </summary>
	public void OnValidate () {
		if (linkMode) updatelinks();
		// The editor preview draws straight segments between the raw control points; the curve
		// appears only once updateshape runs.
		if (lineRenderer != null && points != null) UpdateLineRenderer();
		}
	/// <summary> {SplineRenderer}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		updateshape();
	}
	public void updateshape () {
		Vector3[] curvedpoints = Curver.MakeCatmullCurve(points, segs);
		lineRenderer.startColor = c1;
		lineRenderer.endColor = c2;
		lineRenderer.startWidth = width.x;
		lineRenderer.endWidth = width.y;
		lineRenderer.numPositions = (curvedpoints.Length);
		lineRenderer.SetPositions(curvedpoints);

	}
	public IEnumerator CoroutRefresh () {
		// The refreshing flag makes a second start return at once, so only one refresh loop runs.
		if (refreshing) yield break;
		refreshing = true;
		while(refreshing) {
			if (linkMode) updatelinks();
			updateshape();
			// For example, refreshFPS 30 waits about 0.033 s between redraws.
			yield return new WaitForSeconds(1f/refreshFPS);
			};

	}//endcoroutine
	public void StopCoroutRefresh () {
		StopAllCoroutines();
		// StopAllCoroutines stops every coroutine on this component. The flag is cleared
		// afterwards so Update can restart the loop.
		refreshing = false;
	}
	/// <summary> {SplineRenderer}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
		if (refresh) {
			updateshape();
			refresh = false;
		}
		if (animrefresh) {
			if (!refreshing)
				StartCoroutine("CoroutRefresh");
		}
		else {
			if (refreshing) StopCoroutRefresh();
		}
	}
}

/*
 * Starts loading the main scene asynchronously and draws the load progress as a bar. Each frame
 * the bar's x scale grows with progress from zero to its original width, and its x position is
 * shifted to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneMGMT : MonoBehaviour {
	public Transform barObj ;
	public float barObjSize = 1.0f;
	public string mainSceneName = "CCMain";
	private AsyncOperation monasync;
	private Vector3 oripos = Vector3.zero;
	private Vector3 oriscale = Vector3.zero;
	//--------------------------------------------------------------------------------      	
	/// <summary> {SceneMGMT}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		oripos = barObj.position;
		oriscale = barObj.localScale;
		monasync = SceneManager.LoadSceneAsync(mainSceneName);
	}
	/// <summary> {SceneMGMT}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
		barObj.localScale = new Vector3(monasync.progress*oriscale.x, oriscale.y, oriscale.z);
		Vector3 pos = barObj.position;
		// The bar is moved left by half of its missing width. For example, with barObjSize 1 and
		// progress 0.4, the bar gets 0.4 of its width and sits 0.3 left of its original x.
		pos.x = oripos.x - barObjSize*(1-monasync.progress)*0.5f ;
		barObj.position = pos;
	}
}

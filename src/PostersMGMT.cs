using UnityEngine;
public class PostersMGMT : MonoBehaviour {
	public Transform offlineposters ;
	public Transform votecollider ;
	//--------------------------------------------------------------------------------      	
	/// <summary> {PostersMGMT}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
	}
	public void SwitchOnline () {
		float switchtO = 20.0f ;
		Vector3 pos = offlineposters.position;
		pos.x = switchtO ;
		offlineposters.position = pos;
		}
	public void SwitchOffline () {
		float switchtO = 0 ;
		Vector3 pos = offlineposters.position;
		pos.x = switchtO ;
		offlineposters.position = pos;
		}
	public void liftvote () {
float up = 0 ;
		Vector3 pos = votecollider.position;
		pos.y = up ;
		votecollider.position = pos;
		}
	public void hidevote () {
float down = 10.0f ;
		Vector3 pos = votecollider.position;
		pos.y = down ;
		votecollider.position = pos;
		}
	public void ReleaseNotice () {
		votecollider.SendMessage("ReleasePoster") ;
		}
	/// <summary> {PostersMGMT}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}

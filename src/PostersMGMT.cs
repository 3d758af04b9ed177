/*
 * Moves two scene objects between fixed positions: the offline posters slide along x between 0 and
 * 20, and the vote collider along y between 0 and 10. It also forwards a release request to the
 * vote collider's object.
 */
using UnityEngine;
public class PostersMGMT : MonoBehaviour {
	public Transform offlineposters ;
	public Transform votecollider ;
	//--------------------------------------------------------------------------------      	
	/// <summary> {PostersMGMT}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
	}
	public void SwitchOnline () {
		// The whole Vector3 is read, edited and written back, so y and z keep their current
		// values.
		Vector3 pos = offlineposters.position;
		pos.x = 20.0f ;
		offlineposters.position = pos;
		}
	public void SwitchOffline () {
		Vector3 pos = offlineposters.position;
		pos.x = 0 ;
		offlineposters.position = pos;
		}
	public void liftvote () {
		Vector3 pos = votecollider.position;
		pos.y = 0 ;
		votecollider.position = pos;
		}
	public void hidevote () {
		Vector3 pos = votecollider.position;
		pos.y = 10.0f ;
		votecollider.position = pos;
		}
	public void ReleaseNotice () {
		// Default SendMessage options require a receiver, so the vote collider's object needs a
		// ReleasePoster method.
		votecollider.SendMessage("ReleasePoster") ;
		}
	/// <summary> {PostersMGMT}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}

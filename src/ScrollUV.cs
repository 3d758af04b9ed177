using UnityEngine;
public class ScrollUV : MonoBehaviour {
	public float scrollSpeed = 2.0f;
 	public float scrollAmountU = 0.10f;
 	public float scrollAmountV = 0.10f;
	private Renderer monrend;
	//--------------------------------------------------------------------------------      	
	/// <summary> {ScrollUV}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		monrend = GetComponent<Renderer>();
	}
	/// <summary> {ScrollUV}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
		monrend.material.mainTextureOffset = monrend.material.mainTextureOffset + new Vector2(scrollAmountU, scrollAmountV) * Time.deltaTime * scrollSpeed;
	}
}

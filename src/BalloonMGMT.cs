using UnityEngine;

[System.Serializable]
public class BalloonMGMT : MonoBehaviour {

	public Transform ballonsrouges;
	public Transform ballonsbleus;

	// Use this for initialization
	public void Start () {
	}

	public void BBalloons() {
		ballonsbleus.gameObject.SetActive(true);
	}

	public void RBalloons() {
		ballonsrouges.gameObject.SetActive(true);
	}

	// Update is called once per frame
	public void Update () {
	}

	public void Main () { 
	}
}

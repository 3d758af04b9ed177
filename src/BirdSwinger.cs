using UnityEngine;

[System.Serializable]
public class BirdSwinger : MonoBehaviour {

	Animation anim;

	// Use this for initialization
	public void Start () {

		anim = GetComponent<Animation>();
		anim["BirdsmallRetard"].wrapMode = WrapMode.Once;
	}

	public void Swing() {
		anim.Play("BirdsmallRetard");
	}

	// Update is called once per frame
	public void Update () {
	}

	public void Main () { 
	}
}

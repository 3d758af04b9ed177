using UnityEngine;
using System.Collections;

[System.Serializable]
public class BallonsMatSwitch : MonoBehaviour {

	// Materials
	//for changing this
	//increase rows and columns accordingly
	//be careful not to mess up the ordering of the materials though
	public Renderer[] renderers;
	public Material[] materials;

	public int URows 	= 2;
	public int VColumns 	= 2;
	public int nowdisplayedmapcell;

	int gridLength 	= 1;
	float tileX 		= 1f;
	float tileY 		= 1f;
	float scaleX 		= 1f;
	float scaleY 		= 1f;	

	public int checkmatidx;
	public bool checkMat;

	public AudioClip winmusic;
	public AudioClip win7music;

	Animation anim;
	AudioSource source;
	
	// Called whenever public inspector variables are changed - use for values that change based on public variables
	public void OnValidate () {

		gridLength 	= URows*VColumns;

		if (nowdisplayedmapcell < 0)
			nowdisplayedmapcell = 0;
		if (nowdisplayedmapcell > gridLength-1)
			nowdisplayedmapcell = gridLength-1;	
		

		scaleX 		= 1f / VColumns;
		scaleY 		= 1f / URows;

	}

	// Initialisation happens in Awake
	public void Awake () {
	
		source = GetComponent<AudioSource>();	

		gridLength = URows*VColumns;

		scaleX = 1f / VColumns;
		scaleY = 1f / URows;
		
	}

	// Call things here that you do not need to run on the first frame
	public void Start () {
		anim = GetComponent<Animation>();
		anim["chute"].wrapMode = WrapMode.Once;
		anim["chuteshort"].wrapMode = WrapMode.Once;
		anim["balboucle"].wrapMode = WrapMode.PingPong;
		anim["balboucle"].speed = 0.5f;
	}

	public void applymaterial (int lemat) {

			for(int i = 0; i < renderers.Length; i++)
			renderers[i].sharedMaterial = materials[lemat];
		
	}

	public void ScaleTexture (int cell) {

		scaleX = 1f / VColumns;
		scaleY = 1f / URows;

		// Texture Scale and Offset - create a simple animated texture tile
		int iColumn = cell % VColumns;
		int jRow    = ( cell - iColumn ) / VColumns;
		// Update Texture Scale and Offset

		for(int i = 0; i < renderers.Length; i++) {		
		renderers[i].sharedMaterial.mainTextureScale = new Vector2 ( scaleX, scaleY);
		renderers[i].sharedMaterial.mainTextureOffset = new Vector2 (scaleX * iColumn, scaleY * jRow);
		}

	}

	public void PlayWinBalloons(Vector3 theparams) {

		applymaterial((int)theparams.x);
		ScaleTexture((int)theparams.y);
		anim.Play("chuteshort");
		if (theparams.z < 1)
		source.PlayOneShot(winmusic, 1);
		//normal win
		else
		source.PlayOneShot(win7music, 1);

		anim.PlayQueued("balboucle");
	}

	public IEnumerator ResetBallons() {

		anim.Play("defaultpos");
		yield return null;
		anim.Stop();
		source.Stop();
	}

	public void StopBallons() {
		anim.Stop();
		source.Stop();
	}

	// Frame update calls
	public void Update () {
		//developer debug
		if (checkMat) {
			applymaterial(checkmatidx);

			ScaleTexture(nowdisplayedmapcell);
			checkMat=false;
		}
	}

	public void Main () { 
	}
}

using UnityEngine;
public class mn : MonoBehaviour {
	public Transform thecam ;
public Transform thelight;
	public Transform[] aligntransforms;
	[Range(0, 15)]
	public int aligntopoint = 0;
	public bool syncLight = false;
	public Transform[] lightdirs;
	//--------------------------------------------------------------------------------      	
	/// <summary> {mn}.OnValidate[MonoBehaviour] - Editor script helper </summary>
	public void OnValidate () {
		if (!(aligntransforms == null) && aligntopoint < aligntransforms.Length && !(aligntransforms[aligntopoint] == null)) {
			thecam.position = aligntransforms[aligntopoint].position;
			thecam.rotation = aligntransforms[aligntopoint].rotation;
			if (syncLight && !(lightdirs == null) && aligntopoint < lightdirs.Length && !(lightdirs[aligntopoint] == null))
				thelight.rotation = lightdirs[aligntopoint].rotation;
		}

	}

	/// <summary> {mn}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
	}
	/// <summary> {mn}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}

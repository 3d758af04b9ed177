using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

[System.Serializable]
public class MeshPoser : MonoBehaviour {

	public int[] submeshes; //each number is the start vert of a sub

	public string[]  poses; 	//string for poses	
	string[] textSplit;		//each number from each pose
	public long[]  posesToInt;	//compiled number from each pose
	public int[]  playingArray;	//what is inside the anims

	public int checkpose;
	public bool check;
	public bool refresh;
	public bool reset;

	public int debugFromVert;

	public string[] anims;
	public long[] animsToInt;
	public int checkanim;
	public bool checkit;
	public bool stopit;

	public bool loopSwitch = true;
	public bool invert;
	public bool startAtPose0;

	Mesh mesh;
	Vector3[] oriVertices;	//all the original vertices that can be shown
	Vector3[] zeroVertices;	//all the 0 verticies that can be applied
	bool looping;
	int loadedanim;
	Vector3[] modedVertices;	//changed vertices dependant on what the showpose method gets


	public virtual void OnValidate() {

		if (poses.Length > 0) {

			posesToInt = new long[poses.Length];

			for (int x=0; x<poses.Length; x++) {
				CheckString(x);
			}
		}
		if (anims.Length > 0) {

			animsToInt = new long[anims.Length];

			for (int x=0; x<anims.Length; x++) {
				CheckStringAnim(x);
			}
		}
		
		if (checkpose>=poses.Length) {
			checkpose=poses.Length-1;
		}
		if (checkpose<0) {
			checkpose=0;
		}
		if (checkanim>=anims.Length) {
			checkanim=anims.Length-1;
		}
		if (checkanim<0) {
			checkanim=0;
		}
	}

	public virtual void Start () {

		mesh = transform.GetComponent<MeshFilter>().mesh;

		oriVertices = mesh.vertices;	//save our original vertex positions
		zeroVertices = new Vector3[mesh.vertices.Length];	//create an array of 0 from the array of the original vertices
		modedVertices = new Vector3[mesh.vertices.Length];

		loadedanim = 0;

		if (startAtPose0) {
			ShowPose(0);
		}
	}

	public virtual void initZero() {

		for (int w = 0; w < zeroVertices.Length; w++) {
			zeroVertices[w] = Vector3.zero;
		}
	}

	public virtual void ZeroOutMesh() {
		mesh.vertices = zeroVertices;
	}

	public virtual void ResetMesh() {

		mesh.vertices = oriVertices;	// revert to our original vertex positions
	}


	//where numbers are compiled

	public virtual  void CheckString (int PosesInd) {

		string entry = poses[PosesInd];
		textSplit = entry.Split(","[0]);	//make an array of the numbers of the string
		int value = 0;	//temp caller for each number
		string formatted = string.Empty;	//number of just the numbers in the string use this to setup poses struct
		long code = 0;	//temp number of amount of numbers in the string


		//compile user numbers into one int for herksort
		for (int w = 0; w < textSplit.Length; w++) {

			int.TryParse(textSplit[w], out value);

			if (w<1) {
				formatted = value.ToString();
				code += value+10;
				
			} else {
				
				formatted = formatted + (","+value.ToString());
				
				code *= 100;
				code += value+10;
			}
		}

		poses[PosesInd] = formatted;
		posesToInt[PosesInd] = code;
	}


	public virtual  void CheckStringAnim (int animInd) {

		string entry = anims[animInd];
		textSplit = entry.Split(","[0]);	//make an array of the numbers of the string
		int value = 0;	//temp caller for each number
		string formatted = string.Empty;	//number of just the numbers in the string use this to setup poses struct
		long code = 0;	//temp number of amount of numbers in the string



		//compile user numbers into one int for herksort
		for (int w = 0; w < textSplit.Length; w++) {
			
			int.TryParse(textSplit[w], out value);
			
			if (w<1) {
				formatted = value.ToString();
				code += value+100;
				
			} else {
				
				formatted = formatted + (","+value.ToString());
				
				code *= 1000;
				code += value+100;
			}
		}
		anims[animInd] = formatted;
		animsToInt[animInd] = code;
	}


		

	public virtual  void ShowPose(int posesindex) {
	
		long poseInt = posesToInt[posesindex];
		
		
		//to see how big the array needs to be for playing these changes do the following
		int numbHowManyIndex = 1;
		
		//count the int of 10ths to get how much numbers are in the int
		for(long intSize = poseInt;intSize > 1000; numbHowManyIndex += 1){
			
			intSize /= 100;
		}
		
		//create array for out playing numbers
		int[] tempPlaying = new int[numbHowManyIndex];


		//figure out how many 10ths to go at a time, as well as get the numbers
		//get the numbers toward the end
		//remove the 10 we used to know the number of 10th to get it down to a single number
		//and get ready to load that number out of poseInt
		do {

			int digits = (int)(poseInt %100);	//get the lowest number in poseInt			
			numbHowManyIndex --;	//step for array setting details
			
			tempPlaying[numbHowManyIndex] = digits - 10;	//add number after removing 10, to show we got how much 10ths and remove it		
			poseInt /= 100;			//move down to find next number
			
		} while (numbHowManyIndex>0);
		

		//sync the mesh to zerovertices and then start showing the poses
		//use a for loop for each wave present in the new array

		Array.Copy(zeroVertices,modedVertices,zeroVertices.Length);

		for (int w = 0; w < tempPlaying.Length; w++) {

			int part = tempPlaying[w];
			int fromVert = submeshes[part];
			int toVert = 0;
			if (part<submeshes.Length-1) {
				toVert = submeshes[part+1]+1;
			} else {
				toVert = zeroVertices.Length;
			}

			for (int x = fromVert; x < toVert; x++) {
				modedVertices[x] = oriVertices[x];
			}
		}

		mesh.vertices = modedVertices;
	}


	public virtual  void ShowPoseInvert(int posesindex) {
		
		long poseInt = posesToInt[posesindex];
		
		
		//to see how big the array needs to be for playing these changes do the following
		int numbHowManyIndex = 1;
		
		//count the int of 10ths to get how much numbers are in the int
		for(long intSize = poseInt;intSize > 1000; numbHowManyIndex += 1){
			
			intSize /= 100;
		}
		
		//create array for out playing numbers
		int[] tempPlaying = new int[numbHowManyIndex];
		
		
		//figure out how many 10ths to go at a time, as well as get the numbers
		//get the numbers toward the end
		//remove the 10 we used to know the number of 10th to get it down to a single number
		//and get ready to load that number out of poseInt
		do {
			
			int digits = (int)(poseInt %100);	//get the lowest number in poseInt			
			numbHowManyIndex --;	//step for array setting details
			
			tempPlaying[numbHowManyIndex] = digits - 10;	//add number after removing 10, to show we got how much 10ths and remove it		
			poseInt /= 100;			//move down to find next number
			
		} while (numbHowManyIndex>0);
		
		
		//sync the mesh to oriVertices and then start showing the poses
		//use a for loop for each wave present in the new array

		Array.Copy(oriVertices,modedVertices,zeroVertices.Length);

		for (int w = 0; w < tempPlaying.Length; w++) {
			
			int part = tempPlaying[w];
			int fromVert = submeshes[part];
			int toVert = 0;
			if (part<submeshes.Length-1) {
				toVert = submeshes[part+1]+1;
			} else {
				toVert = zeroVertices.Length;
			}
			
			for (int x = fromVert; x < toVert; x++) {
				modedVertices[x] = zeroVertices[x];
			}
		}
		
		mesh.vertices = modedVertices;
	}


	public virtual  void PlayAnim(int animindex, int wrap) {

		long animInt = animsToInt[animindex];
		
		
		//to see how big the array needs to be for playing these changes do the following
		int numbHowManyIndex = 1;
		
		//count the int of 1000ths to get how much numbers are in the int
		for(long intSize = animInt;intSize >= 1000; numbHowManyIndex += 1){
			
			intSize /= 1000;
		}
		
		//create array for out playing numbers
		playingArray = new int[numbHowManyIndex];
		
		
		//figure out how many 1000ths to go at a time, as well as get the numbers
		//get the numbers toward the end
		//remove the 100 we used to know the number of 1000th to get it down to a single number
		//and get ready to load that number out of animInt
		do {
			
			int digits = (int)(animInt %1000);	//get the lowest number in animInt			
			numbHowManyIndex --;	//step for array setting details
			
			playingArray[numbHowManyIndex] = digits - 100;	//add number after removing 100, to show we got how much 1000ths and remove it		
			animInt /= 1000;			//move down to find next number
			
		} while (numbHowManyIndex>0);


		//now use the array to play out the animation by using a Coroutine
		looping = false;
		StopAllCoroutines();
		StartCoroutine( NowPlaying(wrap) );
	}

	public virtual  IEnumerator NowPlaying(int wrap) {

		int i;
		switch (wrap) {
		case 3:
			for(i = 0; i < playingArray.Length-1; i+=2) {
				if (!invert) {
					ShowPose(playingArray[i]);	//start the index at 0
				} else {
					ShowPoseInvert(playingArray[i]);	//start the index at 0
				}

				yield return new WaitForSeconds(playingArray[i+1]*0.1f);	//second is count in tenths so need to * it by 10th to get multisecond value
			}
			break;
		case 2:
			looping = true;

			while ( looping && playingArray.Length > 1 ) {
				for(int w = 0; w < playingArray.Length-1; w+=2) {
					if (!invert) {
						ShowPose(playingArray[w]);	//start the index at 0
					} else {
						ShowPoseInvert(playingArray[w]);	//start the index at 0
					}

					yield return new WaitForSeconds(playingArray[w+1]*0.1f);
					
				}
				
				for(int v = playingArray.Length-2; v > 1; v-=2) {
					if (!invert) {
						ShowPose(playingArray[v]);
					} else {
						ShowPoseInvert(playingArray[v]);
					}
					
					yield return new WaitForSeconds(playingArray[v+1]*0.1f);
					
				}
			}
			break;
		case 1:
			looping = true;
			
			while ( looping && playingArray.Length > 1 ) {
				for(int u = 0; u < playingArray.Length-1; u+=2) {
					if (!invert) {
						ShowPose(playingArray[u]);	//start the index at 0
					} else {
						ShowPoseInvert(playingArray[u]);	//start the index at 0
					}

					yield return new WaitForSeconds(playingArray[u+1]*0.1f);
				}
			}
			break;
		default:
			looping = true;

			while ( looping && playingArray.Length > 1 ) {
				for(int t = 0; t < playingArray.Length-1; t+=2) {
					if (!invert) {
						ShowPose(playingArray[t]);	//start the index at 0
					} else {
						ShowPoseInvert(playingArray[t]);	//start the index at 0
					}

					yield return new WaitForSeconds(playingArray[t+1]*0.1f);
				}
			}
			break;
		}
	}


	public virtual  void StopAllAnims() {
		looping = false;
		StopAllCoroutines();
	}

	public virtual  void awakeanim() {
		if (anims.Length!=0) {
			StopAllAnims();
			PlayAnim(loadedanim,1);
		}
	}

	public virtual  void SwitchAnim() {

		//this will cycle anims as long as loopswitch is on which equals automatic else it will stay on the highest anim
		if (loopSwitch) {
			if (loadedanim>anims.Length-2) {
				loadedanim = 0;
			} else {
				loadedanim += 1;
			}
		} else {
			loadedanim += 1;
			loadedanim = Mathf.Clamp(loadedanim, 0, anims.Length-1);		
		}

		StopAllAnims();
		PlayAnim(loadedanim,1);
	}

	public virtual  void ShowFrom(int fromvert) {

		Array.Copy(zeroVertices,modedVertices,zeroVertices.Length);
		
		for (int x = fromvert; x < zeroVertices.Length; x++) {
			modedVertices[x] = oriVertices[x];
		}
		
		mesh.vertices = modedVertices;
	}

	public virtual void Update () {
	
		// instantly all vertices back to 0
		if (refresh) {
			ZeroOutMesh();
			refresh = false;
		}

		if (reset) {

			ResetMesh();
			reset = false;
		}

		// play a specific pose right now depending on value in checkpose
		if (check) {

			if (!invert) {
				ShowPose(checkpose);
			} else {
				ShowPoseInvert(checkpose);
			}
			check = false;
		}

		// play a specific anim right now depending on value in checkanim
		if (checkit) {

			looping = true;
			PlayAnim(checkanim,1);
			checkit=false;
		}

		// stop what is playing now
		if (stopit) {

			looping = false;
			StopAllCoroutines();
			stopit=false;
		}

		if (debugFromVert>0) {

			ShowFrom(debugFromVert);
		}
	}
}

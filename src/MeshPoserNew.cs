/*
 * Shows and hides parts of a mesh by collapsing vertex ranges to the origin, driven by
 * comma-separated lists typed in the inspector. OnValidate packs each pose list and each animation
 * list into a long. The pose methods unpack a code into submesh indices and copy vertex ranges
 * between oriVertices, zeroVertices and the working buffer modedVertices, then push that buffer to
 * the mesh. An animation unpacks into pose/duration pairs that a coroutine steps through. Start
 * must run before any pose call because it captures the mesh and sizes the buffers, and Update
 * turns inspector booleans into one-shot commands.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MeshPoserNew : MonoBehaviour
{
	/// <summary>
	/// Start vertex index of each submesh, in ascending order. Submesh p begins at submeshes[p],
	/// and the last one runs to the end of the vertex array; filled by hand or by SubMeshesBySep.
	/// </summary>
	public int[] submeshes;

	public int maxSubmeshes = 25;

	/// <summary>
	/// Each entry is a comma-separated list of submesh indices, such as "0,3,12"; OnValidate
	/// rewrites it in normalized form.
	/// </summary>
	public string[] poses;

	private string[] textSplit;

	/// <summary>
	/// One packed code per pose, built by CheckString with two decimal digits per submesh index.
	/// </summary>
	public long[] posesToInt;

	/// <summary>
	/// Decoded current animation: even slots hold pose indices, odd slots hold durations in tenths
	/// of a second.
	/// </summary>
	public int[] playingArray;

	public int checkpose;

	public bool check;

	public bool refresh;

	public bool reset;

	public int debugFromVert;

	/// <summary>
	/// Each entry alternates pose index and duration in tenths of a second; "2,5,3,10" shows pose 2
	/// for 0.5 s, then pose 3 for 1 s.
	/// </summary>
	public string[] anims;

	public long[] animsToInt;

	public int checkanim;

	public bool checkit;

	public bool stopit;

	/// <summary>
	/// True wraps SwitchPose and SwitchAnim back to index 0 after the last entry; false keeps them
	/// on the last entry.
	/// </summary>
	public bool loopSwitch = true;

	/// <summary>
	/// True makes poses hide the listed submeshes instead of showing only them.
	/// </summary>
	public bool invert;

	public int startAtPose;

	public int greyedPose;

	public bool findSubMeshesBySep;

	private Mesh mesh;

	private Vector3[] oriVertices;

	private Vector3[] zeroVertices;

	private bool looping;

	private bool submeshing;

	private int loadedanim;

	private int loadedpose;

	/// <summary>
	/// AddPose and ClearPose build on whatever this buffer last held, and ResetMesh and ZeroOutMesh
	/// do not change it.
	/// </summary>
	private Vector3[] modedVertices;

	/// <summary>
	/// Runs on every inspector change, re-encodes all lists and clamps the indices; with an empty
	/// poses array, checkpose first becomes -1 and is then clamped to 0.
	/// </summary>
	public virtual void OnValidate()
	{
		if (poses.Length > 0)
		{
			posesToInt = new long[poses.Length];
			for (int i = 0; i < poses.Length; i++)
			{
				CheckString(i);
			}
		}
		if (anims.Length > 0)
		{
			animsToInt = new long[anims.Length];
			for (int j = 0; j < anims.Length; j++)
			{
				CheckStringAnim(j);
			}
		}
		if (checkpose >= poses.Length)
		{
			checkpose = poses.Length - 1;
		}
		if (checkpose < 0)
		{
			checkpose = 0;
		}
		if (startAtPose >= poses.Length)
		{
			startAtPose = poses.Length - 1;
		}
		if (startAtPose < 0)
		{
			startAtPose = 0;
		}
		if (greyedPose >= poses.Length)
		{
			greyedPose = poses.Length - 1;
		}
		if (greyedPose < 0)
		{
			greyedPose = 0;
		}
		if (checkanim >= anims.Length)
		{
			checkanim = anims.Length - 1;
		}
		if (checkanim < 0)
		{
			checkanim = 0;
		}
	}

	public virtual void Start()
	{
		// MeshFilter.mesh returns this object's own mesh instance, so vertex edits don't reach
		// other objects sharing the asset.
		mesh = transform.GetComponent<MeshFilter>().mesh;
		oriVertices = mesh.vertices;
		// New arrays start as Vector3.zero, so this already holds the collapsed state before
		// initZero is called.
		zeroVertices = new Vector3[mesh.vertices.Length];
		modedVertices = new Vector3[mesh.vertices.Length];
		loadedanim = 0;
		loadedpose = 0;
		// Relies on posesToInt already holding codes, which OnValidate filled and serialization
		// kept.
		ShowPose(startAtPose);
	}

	public virtual void ShowStartPose()
	{
		StopAllAnims();
		ShowPose(startAtPose);
	}

	public virtual void ShowGreyedPose()
	{
		StopAllAnims();
		ShowPose(greyedPose);
	}

	public virtual void resetposecycle()
	{
		loadedpose = 0;
		if (!invert)
		{
			ShowPose(0);
		}
		else
		{
			ShowPoseInvert(0);
		}
	}

	public virtual void resetanimcycle()
	{
		loadedanim = 0;
	}

	public virtual void initZero()
	{
		for (int i = 0; i < zeroVertices.Length; i++)
		{
			zeroVertices[i] = Vector3.zero;
		}
	}

	public virtual void ZeroOutMesh()
	{
		mesh.vertices = zeroVertices;
	}

	public virtual void ResetMesh()
	{
		mesh.vertices = oriVertices;
	}

	/// <summary>
	/// First value adds value+10; each later value multiplies the code by 100 and adds value+10.
	/// Example "0,3,12": 10, then 1013, then 101322. The offset keeps every group at two digits for
	/// values 0–89, so a leading index 0 is not lost. A long holds up to nine groups, and
	/// unparsable pieces become 0.
	/// </summary>
	public virtual void CheckString(int PosesInd)
	{
		string entry = poses[PosesInd];
		textSplit = entry.Split(","[0]);
		string formatted = string.Empty;
		long code = 0;
		for (int i = 0; i < textSplit.Length; i++)
		{
			int value = 0;
			int.TryParse(textSplit[i], out value);
			if (i < 1)
			{
				formatted = value.ToString();
				code += value + 10;
			}
			else
			{
				formatted = formatted + "," + value.ToString();
				code *= 100;
				code += value + 10;
			}
		}
		poses[PosesInd] = formatted;
		posesToInt[PosesInd] = code;
	}

	/// <summary>
	/// Same scheme with three-digit groups offset by 100 (values 0–899) and factor 1000: "2,5"
	/// gives 102, then 102105. Up to six groups fit in a long.
	/// </summary>
	public virtual void CheckStringAnim(int animInd)
	{
		string entry = anims[animInd];
		textSplit = entry.Split(","[0]);
		string formatted = string.Empty;
		long code = 0;
		for (int i = 0; i < textSplit.Length; i++)
		{
			int value = 0;
			int.TryParse(textSplit[i], out value);
			if (i < 1)
			{
				formatted = value.ToString();
				code += value + 100;
			}
			else
			{
				formatted = formatted + "," + value.ToString();
				code *= 1000;
				code += value + 100;
			}
		}
		anims[animInd] = formatted;
		animsToInt[animInd] = code;
	}

	public virtual void ShowPose(int posesindex)
	{
		// Counts groups by dividing by 100 while above 1000, then peels groups off the right.
		// Example 101322: 101322, then 1013, then 10, so count is 3, and the parts become 0, 3,
		// 12.
		long code = posesToInt[posesindex];
		int count = 1;
		long rest = code;
		while (rest > 1000)
		{
			count++;
			rest /= 100;
		}
		int[] parts = new int[count];
		while (count > 0)
		{
			int digits = (int)(code % 100);
			count--;
			parts[count] = digits - 10;
			code /= 100;
		}
		// Starts from a fully collapsed mesh so only the listed submeshes reappear.
		Array.Copy(zeroVertices, modedVertices, zeroVertices.Length);
		for (int i = 0; i < parts.Length; i++)
		{
			int part = parts[i];
			int fromVert = submeshes[part];
			int toVert = 0;
			// The end bound is exclusive, so the copy reaches submeshes[part + 1] itself. The last
			// submesh takes every remaining vertex, and an index outside submeshes throws at the
			// read above.
			if (part < submeshes.Length - 1)
			{
				toVert = submeshes[part + 1] + 1;
			}
			else if (part == submeshes.Length - 1)
			{
				toVert = zeroVertices.Length;
			}
			for (int j = fromVert; j < toVert; j++)
			{
				modedVertices[j] = oriVertices[j];
			}
		}
		// Unity copies the assigned array into the mesh, so later edits to modedVertices need
		// another assignment to show.
		mesh.vertices = modedVertices;
	}

	/// <summary>
	/// Inverse of ShowPose: starts from the full mesh and collapses only the listed submeshes.
	/// </summary>
	public virtual void ShowPoseInvert(int posesindex)
	{
		long code = posesToInt[posesindex];
		int count = 1;
		long rest = code;
		while (rest > 1000)
		{
			count++;
			rest /= 100;
		}
		int[] parts = new int[count];
		while (count > 0)
		{
			int digits = (int)(code % 100);
			count--;
			parts[count] = digits - 10;
			code /= 100;
		}
		Array.Copy(oriVertices, modedVertices, zeroVertices.Length);
		for (int i = 0; i < parts.Length; i++)
		{
			int part = parts[i];
			int fromVert = submeshes[part];
			int toVert = 0;
			if (part < submeshes.Length - 1)
			{
				toVert = submeshes[part + 1] + 1;
			}
			else if (part == submeshes.Length - 1)
			{
				toVert = zeroVertices.Length;
			}
			for (int j = fromVert; j < toVert; j++)
			{
				modedVertices[j] = zeroVertices[j];
			}
		}
		mesh.vertices = modedVertices;
	}

	/// <summary>
	/// Adds the listed submeshes on top of the current buffer without clearing it, so ShowPose(0)
	/// followed by AddPose(2) shows both poses.
	/// </summary>
	public virtual void AddPose(int posesindex)
	{
		long code = posesToInt[posesindex];
		int count = 1;
		long rest = code;
		while (rest > 1000)
		{
			count++;
			rest /= 100;
		}
		int[] parts = new int[count];
		while (count > 0)
		{
			int digits = (int)(code % 100);
			count--;
			parts[count] = digits - 10;
			code /= 100;
		}
		for (int i = 0; i < parts.Length; i++)
		{
			int part = parts[i];
			int fromVert = submeshes[part];
			int toVert = 0;
			if (part < submeshes.Length - 1)
			{
				toVert = submeshes[part + 1] + 1;
			}
			else if (part == submeshes.Length - 1)
			{
				toVert = zeroVertices.Length;
			}
			for (int j = fromVert; j < toVert; j++)
			{
				modedVertices[j] = oriVertices[j];
			}
		}
		mesh.vertices = modedVertices;
	}

	/// <summary>
	/// Collapses only the listed submeshes of the current buffer and leaves every other vertex as
	/// it was.
	/// </summary>
	public virtual void ClearPose(int posesindex)
	{
		long code = posesToInt[posesindex];
		int count = 1;
		long rest = code;
		while (rest > 1000)
		{
			count++;
			rest /= 100;
		}
		int[] parts = new int[count];
		while (count > 0)
		{
			int digits = (int)(code % 100);
			count--;
			parts[count] = digits - 10;
			code /= 100;
		}
		for (int i = 0; i < parts.Length; i++)
		{
			int part = parts[i];
			int fromVert = submeshes[part];
			int toVert = 0;
			if (part < submeshes.Length - 1)
			{
				toVert = submeshes[part + 1] + 1;
			}
			else if (part == submeshes.Length - 1)
			{
				toVert = zeroVertices.Length;
			}
			for (int j = fromVert; j < toVert; j++)
			{
				modedVertices[j] = zeroVertices[j];
			}
		}
		mesh.vertices = modedVertices;
	}

	public virtual void PlayAnim(int animindex, int wrap)
	{
		// Decodes three-digit groups with >= 1000: 102105103110 becomes 2, 5, 3, 10.
		long code = animsToInt[animindex];
		int count = 1;
		long rest = code;
		while (rest >= 1000)
		{
			count++;
			rest /= 1000;
		}
		playingArray = new int[count];
		while (count > 0)
		{
			int digits = (int)(code % 1000);
			count--;
			playingArray[count] = digits - 100;
			code /= 1000;
		}
		// Clears looping and stops running coroutines so that only one animation plays at a time.
		looping = false;
		StopAllCoroutines();
		StartCoroutine(NowPlaying(wrap));
	}

	/// <summary>
	/// Wrap 3 plays the pairs once, 2 plays forward then backward, and 1 or any other value loops
	/// forward. Each pair waits duration×0.1 s, an odd trailing entry is ignored, and a list
	/// shorter than two entries plays nothing.
	/// </summary>
	public virtual IEnumerator NowPlaying(int wrap)
	{
		int j;
		switch (wrap)
		{
		case 3:
			for (j = 0; j < playingArray.Length - 1; j += 2)
			{
				if (!invert)
				{
					ShowPose(playingArray[j]);
				}
				else
				{
					ShowPoseInvert(playingArray[j]);
				}
				yield return new WaitForSeconds(playingArray[j + 1] * 0.1f);
			}
			break;
		case 2:
			looping = true;
			while (looping && playingArray.Length > 1)
			{
				for (j = 0; j < playingArray.Length - 1; j += 2)
				{
					if (!invert)
					{
						ShowPose(playingArray[j]);
					}
					else
					{
						ShowPoseInvert(playingArray[j]);
					}
					yield return new WaitForSeconds(playingArray[j + 1] * 0.1f);
				}
				// Starts at the last pair and stops before pair 0. For pairs at 0, 2 and 4 it
				// shows 4 then 2, so the last pose shows twice in a row, and pose 0 waits for the
				// next forward pass.
				for (j = playingArray.Length - 2; j > 1; j -= 2)
				{
					if (!invert)
					{
						ShowPose(playingArray[j]);
					}
					else
					{
						ShowPoseInvert(playingArray[j]);
					}
					yield return new WaitForSeconds(playingArray[j + 1] * 0.1f);
				}
			}
			break;
		case 1:
			looping = true;
			while (looping && playingArray.Length > 1)
			{
				for (j = 0; j < playingArray.Length - 1; j += 2)
				{
					if (!invert)
					{
						ShowPose(playingArray[j]);
					}
					else
					{
						ShowPoseInvert(playingArray[j]);
					}
					yield return new WaitForSeconds(playingArray[j + 1] * 0.1f);
				}
			}
			break;
		default:
			looping = true;
			while (looping && playingArray.Length > 1)
			{
				for (j = 0; j < playingArray.Length - 1; j += 2)
				{
					if (!invert)
					{
						ShowPose(playingArray[j]);
					}
					else
					{
						ShowPoseInvert(playingArray[j]);
					}
					yield return new WaitForSeconds(playingArray[j + 1] * 0.1f);
				}
			}
			break;
		}
	}

	/// <summary>
	/// The coroutine checks looping only between passes, so StopAllCoroutines is what halts it
	/// mid-pass.
	/// </summary>
	public virtual void StopAllAnims()
	{
		looping = false;
		StopAllCoroutines();
	}

	/// <summary>
	/// Restarts loadedanim as a forward loop; does nothing when there are no animations.
	/// </summary>
	public virtual void awakeanim()
	{
		if (anims.Length != 0)
		{
			StopAllAnims();
			PlayAnim(loadedanim, 1);
		}
	}

	/// <summary>
	/// With three animations and loopSwitch on, the order is 0→1→2→0; with it off, it stays on 2.
	/// </summary>
	public virtual void SwitchAnim()
	{
		if (loopSwitch)
		{
			if (loadedanim > anims.Length - 2)
			{
				loadedanim = 0;
			}
			else
			{
				loadedanim++;
			}
		}
		else
		{
			loadedanim++;
			loadedanim = Mathf.Clamp(loadedanim, 0, anims.Length - 1);
		}
		StopAllAnims();
		PlayAnim(loadedanim, 1);
	}

	/// <summary>
	/// Advances loadedpose, then shows it. loadedpose starts at 0, so the first call after Start
	/// shows pose 1, whatever startAtPose is.
	/// </summary>
	public virtual void SwitchPose()
	{
		if (!invert)
		{
			if (loopSwitch)
			{
				if (loadedpose + 1 > poses.Length - 1)
				{
					loadedpose = 0;
					ShowPose(loadedpose);
				}
				else
				{
					loadedpose++;
					ShowPose(loadedpose);
				}
			}
			else
			{
				loadedpose++;
				loadedpose = Mathf.Clamp(loadedpose, 0, poses.Length - 1);
				ShowPose(loadedpose);
			}
		}
		else if (loopSwitch)
		{
			if (loadedpose + 1 > poses.Length - 1)
			{
				loadedpose = 0;
				ShowPoseInvert(loadedpose);
			}
			else
			{
				loadedpose++;
				ShowPoseInvert(loadedpose);
			}
		}
		else
		{
			loadedpose++;
			loadedpose = Mathf.Clamp(loadedpose, 0, poses.Length - 1);
			ShowPoseInvert(loadedpose);
		}
	}

	/// <summary>
	/// Shows every vertex from fromvert to the end and collapses the rest. Update calls it each
	/// frame while debugFromVert &gt; 0, which overrides any other pose.
	/// </summary>
	public virtual void ShowFrom(int fromvert)
	{
		Array.Copy(zeroVertices, modedVertices, zeroVertices.Length);
		for (int i = fromvert; i < zeroVertices.Length; i++)
		{
			modedVertices[i] = oriVertices[i];
		}
		mesh.vertices = modedVertices;
	}

	/// <summary>
	/// Starts a new submesh at each vertex whose z exceeds the last recorded z, i.e. at each new
	/// running maximum. Example z values 0, 0, 1, 0.5, 2 give 0, 2, 4. Recording stops at
	/// maxSubmeshes, and the array is trimmed to the count found.
	/// </summary>
	public virtual void SubMeshesBySep()
	{
		float lastZ = -100000;
		int found = 0;
		submeshes = new int[maxSubmeshes];
		for (int i = 0; i < zeroVertices.Length; i++)
		{
			if (found >= maxSubmeshes)
			{
				continue;
			}
			Vector3 vertex = oriVertices[i];
			if (vertex.z <= lastZ)
			{
				continue;
			}
			submeshes[found] = i;
			lastZ = vertex.z;
			found++;
		}
		Array.Resize(ref submeshes, found);
		submeshing = false;
	}

	/// <summary>
	/// Each inspector flag works as a button: it performs its action once and clears itself.
	/// </summary>
	public virtual void Update()
	{
		if (refresh)
		{
			ZeroOutMesh();
			refresh = false;
		}
		if (reset)
		{
			ResetMesh();
			reset = false;
		}
		if (check)
		{
			if (!invert)
			{
				ShowPose(checkpose);
			}
			else
			{
				ShowPoseInvert(checkpose);
			}
			check = false;
		}
		if (checkit)
		{
			looping = true;
			PlayAnim(checkanim, 1);
			checkit = false;
		}
		if (stopit)
		{
			looping = false;
			StopAllCoroutines();
			stopit = false;
		}
		if (debugFromVert > 0)
		{
			ShowFrom(debugFromVert);
		}
		if (findSubMeshesBySep)
		{
			if (!submeshing)
			{
				submeshing = true;
				SubMeshesBySep();
			}
			findSubMeshesBySep = false;
		}
	}
}

/*
 * Keeps a list of comma-separated pose strings and provides inspector toggles that collapse the
 * mesh to the origin, restore it, or log the pieces of the first pose string. OnValidate
 * normalizes only poses[0] through FormatString. Start must run before the refresh or reset
 * toggles because it captures the mesh.
 */
using System;
using UnityEngine;

[Serializable]
public class MeshPoserold : MonoBehaviour
{
	public string[] poses;

	private string[] textSplit;

	private UnityScript.Lang.Array posesToInt;

	public bool refresh;

	public bool reset;

	public bool check;

	public int totalposes;

	private Mesh mesh;

	private Vector3[] oriVertices;

	private Vector3[] zeroVertices;

	public virtual void OnValidate()
	{
		if (poses.Length > 0)
		{
			FormatString(0);
		}
	}

	public virtual void Start()
	{
		mesh = transform.GetComponent<MeshFilter>().mesh;
		oriVertices = mesh.vertices;
		zeroVertices = new Vector3[mesh.vertices.Length];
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
	/// Prefixes every value with "|", the first one included: "1,x,3" becomes "|1|0|3".
	/// </summary>
	public virtual void CheckString(int stringInd)
	{
		string entry = poses[stringInd];
		textSplit = entry.Split(","[0]);
		string formatted = string.Empty;
		for (int i = 0; i < textSplit.Length; i++)
		{
			int value = 0;
			int.TryParse(textSplit[i], out value);
			formatted = formatted + "|" + value.ToString();
		}
		poses[stringInd] = formatted;
	}

	/// <summary>
	/// Drops zero, negative and unparsable values and pads 1–9 to two digits: "3,12,0,x" becomes
	/// "03,12".
	/// </summary>
	public virtual void FormatString(int stringInd)
	{
		string entry = poses[stringInd];
		textSplit = entry.Split(","[0]);
		string formatted = string.Empty;
		for (int i = 0; i < textSplit.Length; i++)
		{
			int value = 0;
			int.TryParse(textSplit[i], out value);
			// Adds the separator only once something has been written, so dropped leading values
			// leave no leading comma.
			string separator = (formatted.Length > 0) ? "," : string.Empty;
			if (value > 9)
			{
				formatted = formatted + separator + value.ToString();
			}
			else if (value > 0)
			{
				formatted = formatted + separator + "0" + value.ToString();
			}
		}
		poses[stringInd] = formatted;
	}

	public virtual void LogStringresult(int stringInd)
	{
		string entry = poses[stringInd];
		textSplit = entry.Split(","[0]);
		for (int i = 0; i < textSplit.Length; i++)
		{
			Debug.Log(textSplit[i]);
		}
	}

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
			LogStringresult(0);
			check = false;
		}
	}
}

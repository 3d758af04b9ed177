/*
 * Holds a label position and caption as inspector fields, and every method body is empty.
 */
using UnityEngine;

[System.Serializable]
public class LabelSympa : MonoBehaviour
{
	public Vector3 labelpos=Vector3.zero;
	public string caption;
	
	public virtual void Changevar()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}

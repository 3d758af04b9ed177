using System;
using UnityEngine;
[ExecuteInEditMode]
[System.Serializable]
public class feedaxis : MonoBehaviour
{
    public Renderer rend;

    // Use this for initialization
    public virtual void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        rend.sharedMaterial.SetFloat("_Prof", transform.position.x);
    }
}

/*
 * Sets the colour on this object's MeshRenderer material. By default it edits the shared material,
 * which every renderer using it will show; with OnSharedMat cleared it edits only this renderer's
 * own instance.
 */
using UnityEngine;

[System.Serializable]
public class MatSwitcher : MonoBehaviour
{
    public bool OnSharedMat;

    public MatSwitcher()
    {
        OnSharedMat = true;
    }

    public virtual void Start()
    {
    }

    public virtual void ChangeMatCol(Color macol)
    {
        if (OnSharedMat)
        {
            GetComponent<MeshRenderer>().sharedMaterial.color = macol;
        }
        else
        {
            GetComponent<MeshRenderer>().material.color = macol;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

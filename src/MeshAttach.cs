/*
 * In the editor, ticking attachIt merges a second mesh into this object's shared mesh. The second
 * mesh comes from meshFromObj if that is set, otherwise from mesh2Attach. The work runs in
 * OnValidate, and attachIt is flipped back off so it acts as a one-shot button.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class MeshAttach : MonoBehaviour
{
    public Transform meshFromObj;
    public MeshFilter mesh2Attach;
    public bool attachIt = false;


    Mesh supportmesh;
    Mesh targetmesh;

    bool mfo;

    public virtual void  OnValidate()
    {
        if(meshFromObj!=null)
        {
            // When both sources are set, meshFromObj takes priority over mesh2Attach.
            targetmesh = meshFromObj.GetComponent<MeshFilter>().mesh;
            mfo = true;
        }else
        {
            mfo = false;
        }

        if (attachIt)
        {
            if(mesh2Attach==null && mfo==false)
            {
                print("need a mesh to attach!");
                attachIt = !attachIt;
            }else
            {
                supportmesh = GetComponent<MeshFilter>().sharedMesh;

                //================attach meshes
                CombineInstance[] combine = new CombineInstance[2];
                Mesh supmesh;
                // A copy of the current mesh is the first part, because CombineMeshes replaces the
                // contents of the mesh it is called on.
                supmesh = Object.Instantiate(supportmesh);
                combine[0].mesh = supmesh;

                combine[0].transform = Matrix4x4.identity;
                if(mfo==true)
                {
                  combine[1].mesh = targetmesh;
                  combine[1].transform = transform.worldToLocalMatrix * meshFromObj.localToWorldMatrix;
                }else
                {
                    combine[1].mesh = mesh2Attach.sharedMesh;
                    combine[1].transform = transform.worldToLocalMatrix * mesh2Attach.transform.localToWorldMatrix;

                }
                
                // This writes into the shared mesh asset, so every object using that mesh changes
                // too.
                supportmesh.CombineMeshes(combine);
                Object.DestroyImmediate(supmesh);
                attachIt = !attachIt;
                print("cloned");
            }
        }
        
       
    }
}

/*
 * Plays poses packed into one mesh, with the same vertex-range rule as MeshAnim. It can also find
 * pose boundaries from vertex colours and loop by time instead of with a coroutine. Start must run
 * first to capture the vertex arrays. Update handles the one-shot flags and, while looping is set,
 * picks the pose from Time.time each frame.
 */
using UnityEngine;

[System.Serializable]
public class MeshM2E : MonoBehaviour
{

    public float speed = 1f;
    public int[] submeshes;
    public bool looping;
    public bool detectSubMeshes;


    public int checkpose = 1;
    public bool checkit;

    Mesh mesh;

    Vector3[] oriVertices;
    Vector3[] zeroVertices;
    Vector3[] modedVertices;



    public virtual void  OnValidate()
    {
        // Clamps checkpose to the range 0 to Length-1.
        if(checkpose >= submeshes.Length)
        {
            checkpose = submeshes.Length-1;
        }

        if(checkpose < 0)
        {
            checkpose = 0;
        }
    }



//  ======== START
    public virtual void  Start()
    {
        mesh = transform.GetComponent<MeshFilter>().mesh;

        oriVertices = mesh.vertices;
        zeroVertices = new Vector3[mesh.vertices.Length];		
        modedVertices = new Vector3[mesh.vertices.Length];	
        initZero();
    }

    //check submeshes divison
    public virtual void  detectposes()  
    {
        // Starts below any non-negative red value, so vertex 0 begins pose 0.
        float lastRed = -0.1f;
        int count = 0;

        for(int i = 0; i < zeroVertices.Length; i++)
        {
            //detect once, find the first beginning
            if(count < submeshes.Length)
            {
                // A pose starts wherever red rises above every earlier red, so poses must be
                // tagged with strictly increasing red. For example, reds 0,0,0.5,0.5,1 give starts
                // 0,2,4. The length of submeshes sets how many starts are filled.
                if(mesh.colors[i].r > lastRed)
                {
                    submeshes[count] = i;
                    lastRed = mesh.colors[i].r;
                    count++;
                }
            }
        }
    }

//    ========================================================
//  ==============SHOW A POSE / ZERO

    public virtual void  showpose(int mapose)      //pose
    {
        System.Array.Copy(zeroVertices, modedVertices, zeroVertices.Length);
        int poseStart_vert = submeshes[mapose];
        int poseEnd_vert = 0;

        // Pose n ends at the first vertex of pose n+1, inclusive; the last pose runs to the end.
        if (mapose < submeshes.Length - 1)
            poseEnd_vert = submeshes[mapose + 1] + 1;
        else
            poseEnd_vert = zeroVertices.Length;


        for (int i = poseStart_vert; i < poseEnd_vert; i++) {
            modedVertices [i] = oriVertices [i];
        }

        mesh.vertices = modedVertices;
    }

    public virtual void  initZero()
    {
        for (int i = 0; i < zeroVertices.Length; i ++) {
            zeroVertices [i] = Vector3.zero;
        }
    }



    public virtual void  ZeroOutMesh()
    {
        mesh.vertices = zeroVertices;
    }

    public virtual void  ResetMesh()
    {
        mesh.vertices = oriVertices;
    }

//    ========================================================
    public virtual void  Update()
    {
        if(detectSubMeshes == true)
        {
            detectposes();
            detectSubMeshes = false;
        }

        if(checkit == true)
        {
            showpose(checkpose);
            checkit = false;
        }

        if(looping == true)
        {
            float destPose = 0.2f;
            // Repeat wraps scaled time into [0, pose count). For example, speed 2, three poses and
            // time 2.3 give 4.6 mod 3 = 1.6, which floors to pose 1.
            destPose = Mathf.Repeat (Time.time * speed, submeshes.Length);
            destPose = Mathf.FloorToInt(destPose);
            showpose((int)destPose);


        }

        
    }
}

using System;
using UnityEngine;

[System.Serializable]
public class confetitreTourne : MonoBehaviour
{
    public Vector3 theRotation = Vector3.zero;
    public float speed = 1;

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        transform.Rotate(theRotation * Time.deltaTime * speed);
    }
}

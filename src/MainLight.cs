/*
 * Turns the attached object to match the rotation of one of three assigned reference transforms,
 * depending on whether MenuDir, GameDir or OnlineDir is called. Validation in the editor snaps it
 * back to gameDir.
 */
using UnityEngine;

[System.Serializable]
public class MainLight : MonoBehaviour
{
    public Transform gameDir;
    public Transform menuDir;
    public Transform onlineDir;
    public bool update;

    public virtual void Start()
    {
    }

    public virtual void MenuDir()
    {
        transform.rotation = menuDir.rotation;
    }

    public virtual void GameDir()
    {
        transform.rotation = gameDir.rotation;
    }

    public virtual void OnlineDir()
    {
        transform.rotation = onlineDir.rotation;
    }

    public virtual void OnValidate()
    {
        transform.rotation = gameDir.rotation;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

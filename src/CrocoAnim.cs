/*
 * An empty component, added to the croc's body, with no members.
 */
using UnityEngine;

[System.Serializable]
public class CrocoAnim : MonoBehaviour
{
}

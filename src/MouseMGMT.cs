/*
 * Turns the mouse position into hover and click messages for scene objects under the cursor by
 * raycasting from the main camera. Hover is rechecked only after the pointer moves more than
 * mouseThresold pixels; the object left behind gets "Deactivate" and the new one gets "Activate".
 * A left-button press sends "Click" to whatever the ray hits, and receivers are optional.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseMGMT : MonoBehaviour
{
	public Color gizmoColor = new Color(0.5f, 0.2f, 0.8f, 0.8f);

	public float mouseThresold = 5f;

	public Transform slingObj;

	public Transform sono;

	[Range(0f, 1f)]
	public float decalX;

	private LabelSympa monlabel;

	private Vector3 mouseoldpos = Vector3.zero;

	private bool hovempty = true;

	private Transform activeObj;

	private Transform playStone;

	private sonoBlaster sonoscript;

	public virtual void Start()
	{
		monlabel = gameObject.GetComponent<LabelSympa>();
		activeObj = null;
		// sono must be assigned; otherwise this throws.
		sonoscript = sono.GetComponent<sonoBlaster>();
	}

	public virtual void Update()
	{
		if ((Input.mousePosition - mouseoldpos).magnitude > mouseThresold)
		{
			mouseoldpos = Input.mousePosition;
			RaycastHit hov = default(RaycastHit);
			Transform hovered = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hov) ? hov.transform : null;
			if (hovered != activeObj)
			{
				// Unity's object truth test is also false for a destroyed object, so no message
				// goes to one.
				if (!hovempty && activeObj)
				{
					activeObj.SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
				}
				activeObj = hovered;
				hovempty = hovered == null;
				if (!hovempty)
				{
					activeObj.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = default(RaycastHit);
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				hit.transform.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

/*
 * Turns touches into Unity's mouse messages by raycasting each touch through this object's Camera
 * and sending down, up, click, drag and exit messages to the hit object. A single lastGameObject
 * and lastHit are shared by all touches, so the latest Began touch decides what later phases
 * compare against.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class OnTouchDownUp : MonoBehaviour
{

	
	public RaycastHit lastHit;

	
	public GameObject lastGameObject;

	public OnTouchDownUp()
	{
	}

	public virtual void Update()
	{
		RaycastHit hit = default(RaycastHit);
		for(int i = 0; i < Input.touchCount; i = checked(i + 1))
		{
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{
				// A touch that hits no collider leaves lastGameObject unchanged.
				Ray ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
				if(Physics.Raycast(ray, out hit))
				{
					// this is mouse down simulation
					hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);

					lastGameObject = hit.transform.gameObject;
					lastHit = hit;
				}
			}
			else
			{
				// this is mouse up simulation


				if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					if(camera)
					{
						Ray ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
						// Releasing over the same object counts as a click. Releasing elsewhere
						// sends only OnMouseUp to lastHit's object. lastGameObject is not cleared
						// here in either case.
						if(Physics.Raycast(ray, out hit) && hit.transform.gameObject == lastGameObject)
						{
							if(hit.transform)
							{
								if(hit.transform.gameObject)
								{
									hit.transform.gameObject.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
									hit.transform.gameObject.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
									lastHit = hit;
								}
							}
							
						}
						else if(!RuntimeServices.EqualityOperator(lastHit, null))
						{
							if(lastHit.transform)
							{
								if(lastHit.transform.gameObject)
								{
									lastHit.transform.gameObject.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
								}
							}
						}
					}
				}
				else if(Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
				{
					Ray ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
					if(Physics.Raycast(ray, out hit))
					{
						if(lastGameObject)
						{
							if(hit.transform.gameObject == lastGameObject)
							{
								// this is mouse drag
								hit.transform.gameObject.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
								lastHit = hit;
							}
							else if(lastGameObject && hit.transform.gameObject != lastGameObject)
							{
								// Moving onto another object sends OnMouseExit every frame but
								// keeps lastGameObject, so moving back onto it resumes dragging.
								lastGameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					else if(lastGameObject)
					{
						// Leaving every collider sends one exit and clears the target, so no drag
						// resumes until a new touch begins.
						lastGameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
						lastGameObject = null;
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Opens the Android store page for bundleIdentifier when this object is clicked.
 */
using UnityEngine;
using System;

[Serializable]
public class RateButton : MonoBehaviour
{
	public string bundleIdentifier;
	
	public virtual void OnMouseDown()
	{
		Application.OpenURL("market://details?id=" + bundleIdentifier);
	}
	
}

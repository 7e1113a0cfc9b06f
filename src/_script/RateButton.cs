using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class RateButton : MonoBehaviour
{
	public string bundleIdentifier;
	
	public virtual void OnMouseDown()
	{
		Application.OpenURL(RuntimeServices.op_Addition("market://details?id=", bundleIdentifier));
	}
	
}

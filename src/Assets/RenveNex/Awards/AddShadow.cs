/*
 * Stores a shadow distance and color as data on a GameObject, with no behavior of its own.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AddShadow : MonoBehaviour {
	
	public float distance;
	public Color shadowColor;
}

using System;
using UnityEngine;

/// <summary>
/// changeToPage finds pages by Type, so each subclass must set pageType to a distinct value.
/// </summary>
public abstract class PageControllerBase : MonoBehaviour
{
	
	[SerializeField] protected PageType pageType;
	public PageType Type
	{ get{ return pageType; } }


	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

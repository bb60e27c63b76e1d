using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;



public class ConfigPanel : BaseDialog
{
	

	private void Start ()
	{
	
	}

	// Update is called once per frame
	private void Update ()
	{

	}
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class BuyNewCharacterPanel : BaseDialog
{
	
	
	private void Start ()
	{
		

		

	}

	// Update is called once per frame
	private void Update ()
	{
	
	}

    
}

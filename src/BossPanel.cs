using UnityEngine;
public class BossPanel : BaseDialog
{
	private void Start ()
	{
		
	}

	// Update is called once per frame
	private void Update ()
	{
	
	}
}

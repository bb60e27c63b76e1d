using UnityEngine;

public class MusicPanel : BaseDialog
{

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}
}

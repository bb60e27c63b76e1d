/*
 * Toggles imageObj's active state: ImageNormal shows it, ImageInvisible hides it.
 */
using UnityEngine;

public class UIImageControll : MonoBehaviour
{
	public GameObject imageObj;

	private void Start ()
	{
	}

	public void ImageNormal()
	{
		imageObj.SetActive (true);
	}
	
	public void ImageInvisible()
	{
		imageObj.SetActive (false);

	}
}

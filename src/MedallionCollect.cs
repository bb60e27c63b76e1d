/*
 * Medallion pickup: adds one to the medallion count, raises OnCollectedMedallion, hides the mesh
 * and spawns an effect at this position.
 */
using UnityEngine;

public class MedallionCollect : Collectibles {

	public static event System.Action OnCollectedMedallion;

	public override void Collected()
	{
        GameManager.Instance.medallionCount++;

	    if(OnCollectedMedallion != null)
	        OnCollectedMedallion();

		mesh.renderer.enabled = false;

        MedallionFxManager.Instance.GetMedallionFX(transform.position);
    }

}

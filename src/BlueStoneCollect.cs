/*
 * Blue stone pickup: adds one to the game's stone count, raises OnCollectedBlueStone with the
 * triple flag, hides the mesh and spawns an effect here.
 */
using UnityEngine;

public class BlueStoneCollect : Collectibles
{
	public static event System.Action<bool> OnCollectedBlueStone;

	public bool trippleCollect;

	public override void Collected()
	{
        GameManager.Instance.blueStoneCount++;

        if (OnCollectedBlueStone != null)
			OnCollectedBlueStone(trippleCollect);

		mesh.renderer.enabled = false;

        BlueStoneFxManager.Instance.GetBluestoneFX(transform.position);
	}
}

/*
 * Base pickup: a Player trigger calls the virtual Collected once, a character reset restores the
 * mesh and allows collection again, and player death blocks collection until that reset.
 */
using UnityEngine;

public class Collectibles : MonoBehaviour {

	public GameObject mesh;
	public Transform lightProbeAnchor;
	
	public bool hasCollected = false;
	public bool canCollect = true;
		
	void Start()
	{
		// The parent group must contain a _LightProbeAnchor child, which becomes the mesh's probe
		// anchor when light probes are on.
		if( transform.parent == null )
		{
			Logger.LogError("Please Add this Collectible Object in to a <<Group>>");
		}
		else if( transform.parent.FindChild("_LightProbeAnchor") == false )
		{
			Logger.LogError("Please Create a <<LightProbeAnchor>> Object");
		}
		else
		{			
			lightProbeAnchor = transform.parent.FindChild("_LightProbeAnchor");
		}		

		if( mesh.renderer.useLightProbes == true )
		{
			mesh.renderer.lightProbeAnchor = lightProbeAnchor;
		}
	}
	
	void OnEnable()
	{
		GameManager.OnResetCharacter += Reset;

		DeathTrigger.OnPlayerIsDead += Dead;
	}
	
	void OnDisable()
	{
		GameManager.OnResetCharacter -= Reset;

		DeathTrigger.OnPlayerIsDead -= Dead;
	}

	void OnTriggerEnter(Collider col)
	{
		// hasCollected stops repeated triggers from collecting twice before a reset.
		if( col.CompareTag("Player") == true && hasCollected == false && canCollect == true )
		{
			hasCollected = true;
			Collected();
		}
	}

	public virtual void Collected()
	{

	}

	void Reset()
	{
		if( mesh.renderer.enabled == false )
		{
			mesh.renderer.enabled = true;
		}

		hasCollected = false;
		canCollect = true;
	}

	void Dead()
	{
		canCollect = false;
	}
}

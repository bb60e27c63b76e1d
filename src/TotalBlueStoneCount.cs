/*
 * Sums how many stones the child generators will spawn into totalCount; the component removes
 * itself when play starts.
 */
using UnityEngine;

public class TotalBlueStoneCount : MonoBehaviour {

	public int totalCount;

	void Start () 
	{
		Destroy(GetComponent<TotalBlueStoneCount>());
	}

	public void TotalCount()
	{
		BlueStoneGenerator[] generators = gameObject.GetComponentsInChildren<BlueStoneGenerator>();

		int count = 0;
		foreach (BlueStoneGenerator generator in generators) 
		{
			if( generator.generationType == BlueStoneGenerator.GenerationType.Point )
			{
				count += 3;
			}
			else if(generator.addSecondaryControl == true)
			{
				// The second row skips its first stone, which the first row already has: counts of
				// 7 and 7 give 13.
				count += generator.blueStoneCount + (generator.secondaryBlueStoneCount - 1);
			}
			else if(generator.addSecondaryControl == false)
			{
				count += generator.blueStoneCount;
			}
		}
		
		totalCount = count;
	}	
}

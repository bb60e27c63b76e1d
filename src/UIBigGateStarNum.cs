/*
 * Shows one world's saved star total in the Text on this object, choosing the GetSaveData total by
 * the inspector-set world once in Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIBigGateStarNum : MonoBehaviour {

    /// <summary>
    /// The values map in order to the four per-world totals; any other value cast into the field
    /// leaves the text as it was.
    /// </summary>
    public enum World
    {
        World_1 =0,
        World_2,
        World_3,
        World_4,
        
    }
   
   public  World world;

	// Use this for initialization
	void Start ()
    {

        Text self = GetComponent<Text>();

        switch (world)
        {
            case World.World_1:
                self.text = GetSaveData.world_1_TotalStar.ToString();
                break;

            case World.World_2:
                self.text = GetSaveData.world_2_TotalStar.ToString();
                break;

            case World.World_3:
                self.text = GetSaveData.world_3_TotalStar.ToString();
                break;

            case World.World_4:
                self.text = GetSaveData.world_4_TotalStar.ToString();            
                break;
        }
	}
	

}

/*
 * Spawns the selected player character at this object's position when the scene loads and copies
 * that character's life count into both the current and maximum lives on the game manager. With no
 * selection it uses the first prefab and records that prefab's model name as the selection;
 * otherwise it spawns the first prefab whose PlayerModel name matches.
 */
using Assets.Scripts.Player;
using UnityEngine;

public class CharacterSpawner : MonoBehaviour
{
    public GameObject[] character;



    private void Awake()
    {
        // The object is first moved to its parent's origin, so the world position used for
        // Instantiate is the parent's position.
        gameObject.transform.localPosition = Vector3.zero;
        if (string.IsNullOrEmpty(GameManager.SelectModel))
        {
            var model = character[0].GetComponent<PlayerModel>();
            Instantiate(character[0], transform.position, Quaternion.identity);
            GameManager.Instance.lifeCount = model.LifeCount;
            GameManager.Instance.MaxLifeCount = model.LifeCount;
            GameManager.SelectModel = model.ModelName;
        }
        else
        {
            // The loop returns on the first match, so prefabs sharing a model name spawn only the
            // earlier one.
            for (int index = 0; index < character.Length; index++)
            {
                var model = character[index].GetComponent<PlayerModel>();
                if (model.ModelName == GameManager.SelectModel)
                {
                    Instantiate(character[index], transform.position, Quaternion.identity);
                    GameManager.Instance.lifeCount = model.LifeCount;
                    GameManager.Instance.MaxLifeCount = model.LifeCount;
                    return;
                }
            }
        }
    }

    private void Start()
    {

    }
}

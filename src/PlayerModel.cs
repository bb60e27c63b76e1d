/*
 * On each player prefab: the model's name (what GameManager.SelectModel holds) and its lives.
 */
using UnityEngine;

namespace Assets.Scripts.Player
{
	public class PlayerModel : MonoBehaviour
	{
		public string ModelName;
		public int LifeCount;
	}
}

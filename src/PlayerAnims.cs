/*
 * Plays indexed character clips through the object's AudioSource when sound effects are enabled.
 */
using UnityEngine;

public class PlayerAnims : MonoBehaviour {
    public GameObject Chara; 
    public SkinnedMeshRenderer characterMesh;
    public AudioSource music;
    public AudioClip[] _audioclip;
	void Start () {
        music = audio;
	}
    public void PlayMusic(int index) {
        // Skipped while a clip plays, so clips never overlap.
        if (!music.isPlaying && AudioManager.Instance.enableSFX)
        {
            music.PlayOneShot(_audioclip[index]);
        }
    }
}

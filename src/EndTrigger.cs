using UnityEngine;
using System.Collections;

public class EndTrigger : MonoBehaviour {
	public DunGen DG;
	public GameObject sound;
	bool restarting;	// set once the player has left the volume and the next level is on its way
	// Use this for initialization
	void Start () {
		DG = GameObject.Find ("Controller").GetComponent<DunGen> ();
		sound = GameObject.Find ("SFX");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Fires when the player first leaves the volume and starts the next level.
	/// </summary>
	void OnTriggerExit (Collider other){
	  if (other.tag == "Player" && !restarting){	
		restarting = true;
		StartCoroutine(NextLevel());
		}
	}
	IEnumerator NextLevel(){
		sound.GetComponent<AudioSource>().clip = sound.GetComponent<Audio>().sound[0];
		sound.GetComponent<AudioSource>().Play();
		// The restart comes two seconds before the clip ends.
		yield return new WaitForSeconds(sound.GetComponent<AudioSource>().clip.length -2);
		Debug.Log("Restarted");
		DG.Restart (DG.mode);
		Destroy(gameObject); // the hole goes with its level
	}
}

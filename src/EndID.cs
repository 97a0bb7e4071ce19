using UnityEngine;

public class EndID : MonoBehaviour {
	public int ID;
	public bool Unlocked;
	public int state = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only ID 0 reacts: Unlocked holds only while state is 0.
		switch(ID){
		case 0: if(state == 0){Unlocked = true; Debug.Log ("Unlocked");}else{Unlocked = false;} break;
		}
	}
}

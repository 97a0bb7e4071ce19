using UnityEngine;

public class FieldofView : MonoBehaviour {    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Walls show only while inside this trigger and hide again once they leave it.
    /// </summary>
    void OnTriggerStay(Collider colon)
    {
        if (colon.gameObject.tag == "wall")
        {
        	colon.gameObject.renderer.enabled = true;	
        }
    } 
	void OnTriggerExit(Collider colon)
    {
        if (colon.gameObject.tag == "wall")
        {
			Debug.Log ("stuff");
        	colon.gameObject.renderer.enabled = false;	
        }
    }
    	}

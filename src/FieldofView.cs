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
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "wall")
        {
        	other.gameObject.renderer.enabled = true;	
        }
    } 
	void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "wall")
        {
			Debug.Log ("stuff");
        	other.gameObject.renderer.enabled = false;	
        }
    }
    	}

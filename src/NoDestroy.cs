using UnityEngine;

/// <summary>
/// Keeps this object loaded when scenes change.
/// </summary>
public class NoDestroy : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
        // Applies to the whole GameObject, children included.
        DontDestroyOnLoad(gameObject);
    }
	void Start () 
        {
		
	    }
	
	// Update is called once per frame
	void Update () 
        {
		
	    }
    }

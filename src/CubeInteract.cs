using UnityEngine;

public class CubeInteract : MonoBehaviour 
{
	public Color prevColor;		//Color before collision
	public Color darkColor;  	//Color upon collision
	public Color newColor;
	public int ID;				// Used by trigger and if else to determine color
	public bool isEnd;	
	public bool invert;
	public Material[] mat;
	private int adjRan;
	private bool isLerping;
	public int bakaRan;
	void Start() 
	{
		
		// store original object color
		prevColor = transform.parent.renderer.material.color;
		
		//set the new color to dark first. 
		darkColor = new Color(0,0,0,1);
		// Tiles start black and brighten back to their colour once the player steps on them.
		transform.parent.renderer.material.color = darkColor;
		
		if (ID == 0)	//floor
		{
			if(transform.parent.GetComponent<Light>())		//if the thing has a light
			transform.parent.GetComponent<Light>().intensity = 0;		//turns lights off on start if you need to
		}
	}
	
	void Update()
	{
		if (isLerping)
		{
			// Lerp by a fraction of the remaining gap, so the colour nears prevColor but may take
			// long to match it exactly.
			transform.parent.renderer.material.color = Color.Lerp(transform.parent.renderer.material.color,prevColor, Time.deltaTime * 1); //set the color back to original
			if (transform.parent.renderer.material.color == prevColor)
			{
				isLerping = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider other) //assumes that the player collides with it
	{
		
		if (other.tag == "Player")
		{
			
			if (isEnd)
			{
				// Each touch flips the block between two materials six palette steps apart and
				// sets EndID.state to 0 or 1.
				if (invert)
				{
					// Both bounds are equal, so this always returns bakaRan wrapped into 0..11.
					int ran = (int)Mathf.Repeat(Random.Range(bakaRan, bakaRan), 12);	//if 11 ran = 0, if 12, ran = 1
					transform.parent.renderer.material = mat[ran];			//Changes material of parent object
					transform.parent.GetComponent<EndID>().state = 0;
					invert = false;
				}
				else
				{
					int ran = (int)Mathf.Repeat(Random.Range(bakaRan+6, bakaRan+6), 12);	//if 11 ran = 0, if 12, ran = 1
					transform.parent.renderer.material = mat[ran];			//Changes material of parent object
					transform.parent.GetComponent<EndID>().state = 1;
					invert = true;
					Debug.Log(transform.parent.GetComponent<EndID>().ID);
				}
				
			}
			else
			{
				isLerping = true;
				if (ID == 0)	//floor
				{
					if(transform.parent.GetComponent<Light>())		//if the thing has a light
					transform.parent.GetComponent<Light>().intensity = 0.5f;		//turns lights back on if you need to
				}
			}
			
		}
		
	}

}

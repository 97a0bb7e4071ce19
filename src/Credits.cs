/*
 * Scrolls a block of credit text upward. Start fills the attached GUIText once and remembers where
 * the object began. Update rescales the font each frame and, while the public crawling flag is
 * true, moves the object up until it passes stopText. Escape puts it back at its start and halts
 * the crawl.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	public bool crawling;
	
	private Vector3 prevPos;
	public float speed = 0.2f;
	public float stopText = 0.8f;

	void Start () {
		prevPos = transform.position;
		GUIText text = gameObject.GetComponent<GUIText>();
		string message = "Game Design:\nSam Rivera\nLee Porter\nKim Dalton\nMax Ellison\n\n";
		message += "Procedural Design:\nLee Porter\n\n";
		message += "Lead Programmer:\nSam Rivera\n\n";
		message += "UI Programmer:\nSam Rivera\n\n";
		message += "Texture Artist:\nLee Porter\n\n";
		message += "UI Artist:\nKim Dalton\n\n";
		message += "Level Design:\nLee Porter\nSam Rivera\n\n";
		message += "Sound Design:\nKim Dalton\nMax Ellison\n\n";
		message += "Music Composition:\nKim Dalton\n\n\n\n\n\n\n\n\n\n\n\n";
		message += "We don't see things as they are. We see things as we are.";
		text.text = message;
		}

	void Update () {
		CheckKeys();
		// The font follows the screen height, so a 1080-pixel-high screen gets 43-point text.
		gameObject.GetComponent<GUIText>().fontSize = (int)(Screen.height * 0.04f);	//Ugly hack
		if (!crawling) return;
		// The step is scaled by frame time, so at speed 0.2 the text rises 0.2 units per second.
		transform.Translate(Vector3.up * Time.deltaTime * speed);
		if (gameObject.transform.position.y > stopText) {
			crawling = false;
		}
	}
	
	private void CheckKeys() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			transform.position = prevPos;
			crawling = false;
		}
	}
}

/*
 * Each handDrawing call flips this object's Canvas between shown and hidden, starting from shown.
 */
using UnityEngine;
using Leap;

public class handScreen : MonoBehaviour {
	private bool handDraw = true;
		public void handDrawing(bool valueDraw)
		{
			handDraw = !handDraw;
			GetComponent<Canvas>().enabled = handDraw;

		}

		void Start ()
		{
         
		}

    void Update()
		{

		}

 }

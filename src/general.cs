/*
 * Quits the application or shows and hides one assigned UI panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class general : MonoBehaviour
{
	public GameObject panel;


	public void exitApplication()
	{
		Application.Quit();
	}

	public void displayMenu(bool activar){
		panel.SetActive (activar);
	}


}

using UnityEngine;
using UnityEngine.UI;
	
/// <summary>
/// Persists across scene loads so the name typed in the first scene can be pushed into the next
/// scene's player field.
/// </summary>
public class UserName : MonoBehaviour
	{
		public string userName;
		private int levelLoad;
		private string answer = string.Empty;

		private void Awake()
		{
			// Without this the component and its userName are destroyed when the next level loads.
			DontDestroyOnLoad(this);
		}
	public void changeName(Text nameToChange)
		{
			userName = nameToChange.text;
			print("USER NAME = " + userName);
		}
	void Start ()
		{
     
		}
		
	//PERMITE CONVERTER O SEGUNDOS EM FORMATO 
	//dado pelo leap = 3.151616151771039.  millisegundos.
	//podemos escolher qualquer fomaro exemplo: "{0:D2}:{1:D3}"
	public void operation(Text name)
		{
			// float.Parse throws on text that is not a number, including an empty field.
			float seconds = float.Parse (name.text);
			System.TimeSpan t = System.TimeSpan.FromSeconds( seconds );
			// Only the seconds and milliseconds parts are kept; minutes and above are dropped.
			// Example: 3.1516 s gives "03:151".
			answer = string.Format("{0:D2}:{1:D3}", t.Seconds,  t.Milliseconds);
			print("time = " + answer);
		}

		// GUI functions may only be called here; the label shows the last time that operation gave.
		void OnGUI()
		{
			GUI.Label (new Rect (Screen.width / 2 - 30, 14, 250, 100), answer);
		}

		void Update()
		{
			// levelLoad goes 0 to 1 on the first scene with index above 0, then to 2 after one
			// pass, so the name is pushed only once.
			if(Application.loadedLevel>0 && levelLoad<1)
			{
				levelLoad = 1;
			}
			if(levelLoad==1)
			{
				GameObject playerField = GameObject.Find("PlayerField");
				if (playerField != null)
				{
					Text textComp = playerField.GetComponent<Text>();
					textComp.text = userName;
					GameObject controller = GameObject.FindGameObjectWithTag("leapController");
                 if (controller != null)
                 {
                     HandController cnt = controller.GetComponent<HandController>();
                     cnt.playerNameUpdate(textComp);
                     print(" a alterar o nome; load level=" + levelLoad);
                 }
				}

				// Set even when PlayerField was not found, so there is no retry in later frames.
				levelLoad = 2;
			}
		}
	}

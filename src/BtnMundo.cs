/*
 * A click opens the door and spins the globe. While the door's local z is strictly between 290 and
 * 300, each frame fires the fade. Once the fade image's alpha passes 0.95, the hangar is swapped
 * for the submenu.
 */
using UnityEngine;
using UnityEngine.UI;


public class BtnMundo : MonoBehaviour
{

	public Animator fade;
	public Image fadeColor;
	public GameObject subMenu, hangar;
	public Animator puerta, bolaMundo;
	public Transform puertaPos;
	private bool fadeHecho;



	
	void Update ()
	{
		if (puertaPos.localPosition.z > 290f) {
			
			if (puertaPos.localPosition.z < 300f) {
				
				HacerFade ();
			}
		}

		if (fadeColor.color.a > 0.95f && fadeHecho) {
			hangar.SetActive (false);
			subMenu.SetActive (true);
			fadeHecho = false;
		}
	}

	private void HacerFade ()
	{

		fade.SetTrigger ("fade");
		fadeHecho = true;
	}

	private void OnMouseDown ()
	{
		puerta.SetTrigger ("Abrir");
		bolaMundo.SetTrigger ("Girar");
	}
}

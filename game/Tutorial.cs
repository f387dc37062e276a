using UnityEngine;

/// <summary>
/// Four-page viewer. The page is read from the sprite name "1" to "4", and each arrow hides at its
/// end.
/// </summary>
public class Tutorial : MonoBehaviour {
	SpriteRenderer render;
	GameObject flechaI, flechaD;

	void Start () {
		render = transform.GetComponent<SpriteRenderer>();
		flechaI = GameObject.Find("flechaI");
		flechaD = GameObject.Find("flechaR");

		// The viewer starts on page 1, so there is no way back yet.
		flechaI.SetActive(false);
	}

	void Update () {
		if(Global.state.Equals(Constants.STATE_HOME)) {
			if(Input.GetMouseButtonDown(0)) {	
				RaycastHit hit = new RaycastHit();
				
				// This is a 3D raycast, so the arrows and close button need 3D colliders. Clicks
				// count only in STATE_HOME.
				bool raycast = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
				if(raycast) {		  
					//We swipe on the image and it changes to another
					switch(hit.transform.gameObject.name) {
					case "flechaR":
					 	//Si ya vemos el 1, le doy click a la flecha derecha para ver el 2
						//Si ya vemos el 2, le doy click a la flecha derecha para ver el 3
						//Si ya vemos el 3, le doy click a la flecha derecha para ver el 4 y le desactivo la flecha derecha
						switch(render.sprite.name) {
							case "1":
								flechaI.SetActive(true);
								render.sprite = Resources.Load<Sprite>("Tutorial/2");
							break;
							
							case "2":
								render.sprite = Resources.Load<Sprite>("Tutorial/3");
							break;
							
							case "3":
								flechaD.SetActive(false);
								render.sprite = Resources.Load<Sprite>("Tutorial/4");
							break;
						}
					break;
					
					case "flechaI":
						//Si ya estamos viendo el 4, le doy click a la flecha izquierda para ver el 3
						//Si ya estamos viendo el 3, le doy click a la flecha izquierda para ver el 2
						//Si ya estamos viendo el 2, le doy click a la flecha izquierda para ver el 1 y le desactivo la flecha izquierda
						switch(render.sprite.name) {
							case "2":
								flechaI.SetActive(false);
								render.sprite = Resources.Load<Sprite>("Tutorial/1");
							break;
							
							case "3":
								render.sprite = Resources.Load<Sprite>("Tutorial/2");
							break;
							
							case "4":
								flechaD.SetActive(true);
								render.sprite = Resources.Load<Sprite>("Tutorial/3");
							break;
						}
					break;

					case "boton_x":
						Destroy(this.gameObject);
						break;
					}
				}	
			}		
		}		
	}
}

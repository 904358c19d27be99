/*
 * Lets the player toggle an object between two quads by clicking it while the bar is active. Each
 * click flips finalBueno, which Barra reads at the end, and restarts the sound. When the bar first
 * becomes active, it hides the object's own sprite and shows cuad1.
 */
using UnityEngine;

public class CambioSkin : MonoBehaviour {
	public GameObject cuad1;
	public GameObject cuad2;
	public Barra scriptBarra;
	private bool barraInicia;
	private AudioSource sonido;
	public bool finalBueno;

	private int numclic = 0;
	
	void Start () {
		barraInicia = false;
		sonido = GetComponent<AudioSource> ();
		// An object that is never clicked counts toward the good ending.
		finalBueno = true;
		OnStart ();
	}
	
	void Update () {
		if (scriptBarra.activa && !barraInicia)
		{
			GetComponent<SpriteRenderer>().enabled = false;
			cuad1.SetActive (true);
			barraInicia = true;
		}
	}

	
	void OnMouseDown()
	{
		if (scriptBarra.activa)
		{
			if(numclic == 0)
			{
				Debug.Log ("Me dieron " + 1 + " toque");
				cuad1.SetActive (false);
				cuad2.SetActive (true);
				finalBueno = false;
				
				sonido.Stop ();
				sonido.Play ();
			}
			else if(numclic == 1)
			{
				Debug.Log ("Me dieron " + 2 + " toque");
				cuad2.SetActive (false);
				cuad1.SetActive (true);
				finalBueno = true;
				
				sonido.Stop ();
				sonido.Play ();
			}
			
			// numclic alternates 0, 1, 0, so odd clicks show cuad2 and clear finalBueno, and even
			// clicks restore both.
			if(numclic < 1){
				numclic ++;
			}
			else
			{
				numclic = 0;
			}
		}
	}
	
	void OnStart()
	{
		cuad1.SetActive(false);
		cuad2.SetActive(false);
	}
}

/*
 * Three seconds after start, swaps the normal child for the covered one and shows the lightning.
 * It plays that sound from the one-second mark, replaces the rug with the hole, and sets activa,
 * which starts the bar drain and the dancing.
 */
using UnityEngine;

public class StartLevel : MonoBehaviour {
	public GameObject rayoSprite;
	public Barra scriptBarra;
	public GameObject ninoNormal;
	public GameObject ninoTapado;
	public GameObject tapete;
	public GameObject agujero;
	
	void Start () {
		Invoke ("CaeRayo", 3f);
	}
	void Update () {
	}
	
	private void CaeRayo()
	{
		ninoNormal.SetActive (false);
		ninoTapado.SetActive (true);
		rayoSprite.SetActive (true);

		rayoSprite.GetComponent<AudioSource>().Play ();
		rayoSprite.GetComponent<AudioSource>().time = 1F;
		tapete.SetActive (false);
		agujero.SetActive (true);

		scriptBarra.activa = true;
	}
}

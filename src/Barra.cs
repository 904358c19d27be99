/*
 * Drains a bar once activa is set, shrinking the sprite's width one unit at a time, and starts the
 * linked DancingObjects on the first active step. When the bar reaches zero it stops them and
 * picks an ending from the finalBueno flags of their CambioSkin components, chosen by objeto1's
 * GameObject name. Five seconds later it either loads the next scene by build index or reloads the
 * current one. CambioSkin and StartLevel read or set activa, so this flag is the shared switch for
 * the whole level.
 */
using UnityEngine;
using System;

public class Barra : MonoBehaviour {
	public float timeRate;
	public float reduceBar;
	public float nextTimeRate;
	
	private float currentBar;
	private SpriteRenderer bar;
	private Vector2 barScale;

	public bool activa; 
	private bool objectsDancing;
	public DancingObjects objeto1;
	public DancingObjects objeto2;

	public GameObject ending1;
	public GameObject ending2;
	public GameObject ending3;
	public GameObject ending4;
	
	void Start () {
		timeRate = 0.05f;
		reduceBar = 1f;
		nextTimeRate = 0f;
		currentBar = 100f;
		bar = GetComponent<SpriteRenderer> ();
		// The starting scale is captured once, so each resize is computed from the original width
		// rather than compounding on the previous one.
		barScale = bar.transform.localScale;
		objectsDancing = false;
	}
	
	void FixedUpdate () {
		// objectsDancing makes Dance run only once per level; Dance uses InvokeRepeating, so
		// repeated calls would stack extra Move schedules.
		if (activa && !objectsDancing)
		{
			objectsDancing = true;
			objeto1.Dance ();
			if (objeto2 != null)
			{
				objeto2.Dance ();
			}
		}
		
		// One unit once more than 0.05 s have passed: every third 0.02 s step, so 100 units take about 6 seconds.
		if (currentBar > 0 && Time.time > nextTimeRate && activa) {
			nextTimeRate = Time.time + timeRate;
			currentBar -= reduceBar;
			ReduceBar();		
		}

		// activa is cleared here so the drain stops, but this block still runs on every later
		// FixedUpdate while currentBar stays at or below zero.
		if (currentBar <= 0)
		{
			activa = false;
			objeto1.Stop ();
			if (objeto2 != null)
			{
				objeto2.Stop ();
			}
		

		
			// The ending is chosen by an exact match on objeto1's GameObject name. A name that
			// matches none of the three branches shows no ending.
			if(objeto1.gameObject.name.Equals("perchero"))
			{
				if (objeto1.gameObject.GetComponent<CambioSkin>().finalBueno)
				{
					Debug.Log("Final bueno");
					ending1.SetActive (true);
					Invoke ("NextLevel", 5f);
				}
				else
				{
					Debug.Log("Final Chafa");
					ending2.SetActive (true);
					Invoke ("Reset", 5f);
				}
			}

			if(objeto1.gameObject.name.Equals("centroDeMesa"))
			{
				if (objeto1.gameObject.GetComponent<CambioSkin>().finalBueno)
				{
					Debug.Log("Final bueno");
					ending1.SetActive (true);
					Invoke ("NextLevel", 5f);
				}
				else
				{
					Debug.Log("Final Chafa");
					ending2.SetActive (true);
					Invoke ("Reset", 5f);
				}
			}

			if(objeto1.gameObject.name.Equals("secadora"))
			{
				// This branch needs objeto2 to be set. Each of the four combinations of the two
				// flags maps to its own ending. Both true goes to ending1 and advances; both false
				// goes to ending3 and also advances. The mixed cases go to ending2 or ending4 and
				// reload the level.
				if (objeto1.gameObject.GetComponent<CambioSkin>().finalBueno && objeto2.gameObject.GetComponent<CambioSkin>().finalBueno)
				{
					ending1.SetActive (true);
					Invoke ("NextLevel", 5f);
				}
				
				if (objeto1.gameObject.GetComponent<CambioSkin>().finalBueno && !objeto2.gameObject.GetComponent<CambioSkin>().finalBueno)
				{
					ending2.SetActive (true);
					Invoke ("Reset", 5f);
				}

				if (!objeto1.gameObject.GetComponent<CambioSkin>().finalBueno && !objeto2.gameObject.GetComponent<CambioSkin>().finalBueno)
				{
					ending3.SetActive (true);
					Invoke ("NextLevel", 5f);
				}


				if (!objeto1.gameObject.GetComponent<CambioSkin>().finalBueno && objeto2.gameObject.GetComponent<CambioSkin>().finalBueno)
				{
					ending4.SetActive (true);
					Invoke ("Reset", 5f);
				}
			}
		}
	}

	
	private void ReduceBar()
	{
		// Width is proportional to the remaining bar: at currentBar 40 the x scale is 0.4 of the
		// starting scale.
		bar.transform.localScale = new Vector2 (barScale.x * currentBar * 0.01f, 1);
	}

	private void NextLevel()
	{
		// Loads the scene whose build index comes after the current one.
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	
	private void Reset()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
}

/*
 * Clicking the object named "play" loads the Prologo scene; clicking any other object with this
 * script loads Creditos.
 */
using UnityEngine;
using System;

public class MenuChanger : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}
	
	void OnMouseDown()
	{
		if(this.gameObject.name.Equals("play"))
		{
			Application.LoadLevel ("Prologo");
		}else{
			Debug.Log ("Cargar créditos");
			Application.LoadLevel ("Creditos");
		}
	}
	
	
}

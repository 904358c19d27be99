/*
 * Eight seconds after start, replaces the first text and clears the second, then five seconds
 * later loads scene index 1.
 */
using UnityEngine;

public class ChangeText : MonoBehaviour {
	public GUIText texto1;
	public GUIText texto2;
	
	void Start () {
		Invoke ("NextText", 8f);
	}
	void Update () {
	}
	
	private void NextText()
	{
		texto1.text = "Sometimes by night, I used this skill to scare my fears";
		texto2.text = "";
		Invoke ("LoadLevel1", 5f);
	}
	
	private void LoadLevel1()
	{
		Application.LoadLevel (1);
	}
}

/*
 * Dance calls Move every 0.25 seconds. Move first tilts the object by +15 degrees, then alternates
 * -30 and +30, so it swings between +15 and -15 around its start. Stop cancels this and restores
 * the rotation saved in Start.
 */
using UnityEngine;


public class DancingObjects : MonoBehaviour 
{
	public Barra scriptBarra;
	private int estado;

	private Quaternion posicionInicial;
	
	void Start () 
	{
		estado = 0;
		posicionInicial = transform.rotation;

	}
	
	void FixedUpdate () 
	{
	}
	
	public void Dance()
	{
		InvokeRepeating ("Move", 0f, 0.25f);
	}
	
	void Move ()
	{
		switch(estado)
		{
		case 0:
			transform.Rotate (0, 0, 15);
			estado = 1;
			break;
		case 1:
			transform.Rotate (0, 0, -30);
			estado = 2;
			break;
		case 2:
			transform.Rotate (0, 0, 30);
			estado = 1;
			break;
		default: break;
		}
	}

	public void Stop() 
	{
		CancelInvoke ("Move");
		transform.rotation = posicionInicial;
	}
}

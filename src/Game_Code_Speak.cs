/*
 * Hides its object at y = -10 on start, then counts frames up from 300, showing it at its saved
 * height at frame 400 and hiding it again at 500.
 */
using System;
using UnityEngine;


[Serializable]
public class Game_Code_Speak : MonoBehaviour
{
	public int _Speak_TimeOut;
	public float _Speak_Y;
	
	public virtual void Start()
	{
		_Speak_Y = transform.position.y;
		transform.position = new Vector3(transform.position.x, -10, transform.position.z);
		_Speak_TimeOut = 300;
	}
	
	public virtual void Update()
	{
		_Speak_TimeOut++;
		if (_Speak_TimeOut == 400)
		{
			transform.position = new Vector3(transform.position.x, _Speak_Y, transform.position.z);
		}
		if (_Speak_TimeOut == 500)
		{
			transform.position = new Vector3(transform.position.x, -10, transform.position.z);
		}
	}
}

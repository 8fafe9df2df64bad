/*
 * At Start, fetches this object's TextFxUGUI and rebuilds its text mesh once.
 */
using UnityEngine;
using TextFx;

public class MyTextFXController : MonoBehaviour
{
	public TextFxUGUI m_title;

	// Use this for initialization
	void Start ()
	{
		m_title = GetComponent<TextFxUGUI>();
		m_title.UpdateTextFxMesh();
	}	
}

/*
 * Alternates l1 and l2 every half second, with each method scheduling the other, starting from
 * Start.
 */
using UnityEngine;

public class light12 : MonoBehaviour {
	public GameObject l1;
	public GameObject l2;
	void Start () 
	{
		Invoke("lightt",0.0f);
	}
	public void lightt()
	{
		l1.SetActive(true);
		l2.SetActive(false);
		Invoke("lighttt",0.5f);
	}
	public void lighttt()
	{
		l1.SetActive(false);
		l2.SetActive(true);
		Invoke("lightt",0.5f);
	}
}

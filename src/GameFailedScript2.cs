/*
 * Freezes time and shows the dia dialog when a Player-tagged collider enters.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFailedScript2 : MonoBehaviour {
	public GameObject dia;
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Collider>().tag.Equals("Player"))
		{
			Time.timeScale = 0f;
			dia.SetActive(true);
		}
	}
}

/*
 * Keeps one Announcement per run as a singleton: while playing, Awake destroys any later copy,
 * OnDestroy clears the slot, and ReShow stores a URL and opens the panel.
 */
using UnityEngine;

public class Announcement : MonoBehaviour {

	public GameObject panel;
	public string url = string.Empty;

	private static Announcement instance;

	public static Announcement Instance
	{
		get { return instance; }
	}

	public void ReShow(string url){
		this.url = url;
		panel.SetActive(true);
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if(Application.isPlaying == true)
		{
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
			return;
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}

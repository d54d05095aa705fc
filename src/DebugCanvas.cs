/*
 * Each frame copies the shared static resultstring into the Text on this component's own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugCanvas : MonoBehaviour {

	public static string resultstring = string.Empty;
	public static bool tencentbuttonlock = false;
	public static bool isbuttonpress = false;
	public static bool isshowdiff = false;

	void Update()
	{
		GetComponent<Text>().text = resultstring;
	}
}

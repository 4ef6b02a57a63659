/*
 * Hands the given address to Unity's OpenURL, for calling from UI button events.
 */
using UnityEngine;

public class BtnUrl : MonoBehaviour
{
	public void OpenGameURL (string sURL)
	{
		Application.OpenURL(sURL);
	}
}

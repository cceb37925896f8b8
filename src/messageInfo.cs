/*
 * When any script sets the static hasText, this object's UI Text is cleared three seconds later;
 * resetting the flag starts one timer per set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class messageInfo : MonoBehaviour {

	[System.NonSerialized]
	static public bool hasText;
	
	
	// Update is called once per frame
	void Update ()
	{
		if(hasText)
		{
			StartCoroutine(DisappearText());
			hasText = false;
		}
	}
	
	public IEnumerator DisappearText()
	{
		yield return new WaitForSeconds(3);
		GetComponent<UnityEngine.UI.Text>().text = "";
	}
}

/*
 * Copies the PlayerPrefs integer saved under key "1.1" into text1 when the object starts.
 */
using UnityEngine;
using System.Xml;

public class saver : MonoBehaviour {
	public TextAsset asset;
	public float text1; 
	public string text2;
	private XmlTextReader reader;
	
	// Use this for initialization
	void Start () {
		text1 = PlayerPrefs.GetInt("1.1");
	}
}

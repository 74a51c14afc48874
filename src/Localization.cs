using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits beside a UI Text and holds that text in every language.
/// </summary>
public class Localization : MonoBehaviour {
	/// <summary>
	/// In the order of the language toggle's options: the saved language id is cast to this.
	/// </summary>
	public enum Languages {
		English,
		Spanish
	}

	public string english;
	public string spanish;

	public void OnSetLanguage(Languages language) {
		Text text = GetComponent<Text>();
		switch (language) {
			case Languages.English:
				text.text = english;
				break;
			case Languages.Spanish:
				text.text = spanish;
				break;
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's one dialog window: a question, an optional icon and up to three buttons. A click
/// runs the button's action and then closes the window; buttons without details are hidden.
/// </summary>
public class ModalPanel : MonoBehaviour {

	public Text question;
	public Image iconImage;
	public Button button1;
	public Button button2;
	public Button button3;
	public GameObject modalPanelObject;

	private static ModalPanel modalPanel;

	public static ModalPanel Instance () {
		if (!modalPanel) {
			modalPanel = FindObjectOfType<ModalPanel> ();
		}
		return modalPanel;
	}

	public void NewChoice (ModalPanelDetails details) {
		modalPanelObject.SetActive (true);
		question.text = details.question;
		iconImage.gameObject.SetActive (details.iconImage != null);
		if (details.iconImage != null) {
			iconImage.sprite = details.iconImage;
		}
		SetButton (button1, details.button1Details);
		SetButton (button2, details.button2Details);
		SetButton (button3, details.button3Details);
	}

	void SetButton (Button button, EventButtonDetails details) {
		button.onClick.RemoveAllListeners ();
		button.gameObject.SetActive (details != null);
		if (details == null) {
			return;
		}
		button.onClick.AddListener (details.action);
		button.onClick.AddListener (ClosePanel);
		button.GetComponentInChildren<Text> ().text = details.buttonTitle;
		if (details.buttonBackground != null) {
			button.image.sprite = details.buttonBackground;
		}
	}

	void ClosePanel () {
		modalPanelObject.SetActive (false);
	}
}

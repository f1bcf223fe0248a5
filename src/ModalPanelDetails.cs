/*
 * Plain data holders for a modal dialog: a message, an icon and up to three buttons. Each button
 * has a label, a background sprite and a click action.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EventButtonDetails
{
	public string buttonTitle;
	public Sprite buttonBackground;
	public UnityAction action;
}


public class ModalPanelDetails
{
	public string question;
	public Sprite iconImage;
	public EventButtonDetails button1Details;
	public EventButtonDetails button2Details;
	public EventButtonDetails button3Details;
}

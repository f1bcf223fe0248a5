// Stand-in for the Unity engine (not Unity's code): the UI types and events the game's scripts
// use. Nothing is drawn; the host's commands click buttons.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		/// <summary>Calls each listener in turn; what one throws is printed and the rest still run.</summary>
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) Host.Guard(() => call());
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
		public Material material;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable = true;
		[System.NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Image image { get { return GetComponent<Image>(); } }
	}
}

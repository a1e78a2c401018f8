// Stand-in for Unity's UI (UnityEngine.UI Text and Button) and UnityEngine.Events (UnityAction, UnityEvent): the host presses a Button with onClick.Invoke().
namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { calls?.Invoke(); }
		internal UnityAction Calls { get { return calls; } set { calls = value; } }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		protected internal override void OnInstantiated() { onClick = new ButtonClickedEvent { Calls = onClick.Calls }; }
	}
}

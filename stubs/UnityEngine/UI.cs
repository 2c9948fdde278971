// Stand-in for UnityEngine.UI: Text, Image and Button (which keeps its click handler, as Unity's does).
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public System.Action onClick;
		public Image image { get { return GetComponent<Image>(); } }
	}
}

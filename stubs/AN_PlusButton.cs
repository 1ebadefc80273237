// Stand-in for the native Google+ +1 button plug-in: no button is drawn; it keeps what it is given
// and logs each call.
using UnityEngine;

public enum AN_PlusBtnSize { SIZE_STANDARD }
public enum AN_PlusBtnAnnotation { ANNOTATION_BUBBLE }

public class AN_PlusButton {
	public readonly string url;
	public TextAnchor gravity;
	public int x, y, refreshes;
	public bool shown;

	public AN_PlusButton (string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation) {
		this.url = url;
		Debug.Log("+1 button created for " + url);
	}

	public void SetGravity (TextAnchor gravity) { this.gravity = gravity; }

	public void SetPosition (int x, int y) {
		this.x = x;
		this.y = y;
		Debug.Log("+1 button at " + gravity + " (" + x + ", " + y + ")");
	}

	public void Show () {
		shown = true;
		Debug.Log("+1 button shown");
	}

	public void Hide () {
		shown = false;
		Debug.Log("+1 button hidden");
	}

	public void Refresh () { refreshes++; }
}
